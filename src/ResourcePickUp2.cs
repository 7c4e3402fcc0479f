/*
 * Tracks the one item a carrier holds and decides what a Fire2 press does with it. Occupied marks
 * the carrier busy at once and hands over the item and its Resource component 0.3 s later. A press
 * is latched in Update, moved into firePressed in FixedUpdate, read by OnTriggerStay during the
 * physics step, then read by Update and cleared. Inside a station, tube, bridge builder or
 * broken-bridge trigger the item is converted, sent, combined or placed; if it is still carried
 * when Update runs, it is dropped one unit lower. Every one of these actions clears the carried
 * state and hides all four tag icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourcePickUp2 : MonoBehaviour
{
    BoxCollider pickUpRange;
    /// <summary>
    /// Becomes true as soon as Occupied is called and stays true until the item is used, sent or
    /// dropped. During the 0.3 s hand-over it can be true while carriedItem is still null.
    /// </summary>
    bool occupied;
    /// <summary>
    /// The held object. Update and OnTriggerStay both require it to be non-null before acting, so a
    /// carrier that is only marked occupied ignores Fire2.
    /// </summary>
    GameObject carriedItem;
    /// <summary>
    /// The item's Resource component, fetched once in OccupiedAndReady. PutDown is called on it
    /// before a plain drop or a tube send. Items destroyed at a station, builder or broken bridge
    /// skip PutDown.
    /// </summary>
    Resource carriedScript;

    /// <summary>
    /// Set by OnCollisionEnter and cleared by OnCollisionExit. While it is set, Update neither
    /// refreshes the icons nor drops the item, but OnTriggerStay still handles stations and tubes.
    /// </summary>
    bool hitAThing; 

    /// <summary>
    /// Only the positions of these points are used. Every object spawned at them gets identity
    /// rotation.
    /// </summary>
    [Header("Transform Points")]
    public Transform woodSpawn;
    public Transform metalSpawn;
    public Transform bridgeSpawnLeft;
    public Transform bridgeSpawnRight;
    /// <summary>
    /// The wood station spawns woodPlench from Wood, the metal station spawns metalIngot from
    /// Metal, and either bridge builder spawns bridge once it has both worked parts.
    /// </summary>
    [Space]
    [Header("Prefab Shenanigans")]
    public GameObject woodPlench;
    public GameObject metalIngot;
    public GameObject bridge;

    /// <summary>
    /// Looked up once in Awake. "Drop" is played for each drop, station, tube and broken-bridge
    /// action, and "Chain" when a bridge is built, so an AudioManager must exist in the scene.
    /// </summary>
    AudioManager aM;
    /// <summary>
    /// fireWaiting keeps a Fire2 press seen in Update until the next FixedUpdate. firePressed is
    /// then true from that FixedUpdate until the end of the following Update, so OnTriggerStay in
    /// the physics step sees the press before the drop check in Update does.
    /// </summary>
    bool fireWaiting;
    bool firePressed;

    /// <summary>
    /// Icons by carried tag: Wood lights woodUI, Metal lights oreUI, WorkedWood lights plenchUI and
    /// WorkedMetal lights metalUI. Every action that ends carrying turns all four off.
    /// </summary>
    [Header("UI Elements")]
    public GameObject woodUI; 
    public GameObject metalUI; 
    public GameObject plenchUI; 
    public GameObject oreUI; 

    void Awake()
    {
        pickUpRange = GetComponent<BoxCollider>();
        occupied = false;
        carriedItem = null;

        aM = FindObjectOfType<AudioManager>();
    }

    void Update()
    {
        // Runs only while occupied and not touching a collider. During the 0.3 s hand-over
        // carriedItem is still null, so no icon is shown and a press does nothing.
        if (occupied && hitAThing == false)
        {
            if (carriedItem != null)
            {
                // The icons are re-enabled every frame, each tag checked on its own. An item with
                // any other tag, such as BridgePiece, shows no icon.
                if (carriedItem.tag == "Wood")
                {
                    woodUI.SetActive(true);
                }
                if (carriedItem.tag == "Metal")
                {
                    oreUI.SetActive(true);
                }
                if (carriedItem.tag == "WorkedWood")
                {
                    plenchUI.SetActive(true);
                }
                if (carriedItem.tag == "WorkedMetal")
                {
                    metalUI.SetActive(true);
                }

                //Drops object on Button Press
                if (firePressed)
                {
                    // Reaching this point means no trigger in the preceding physics step took the
                    // press, since any that did would have nulled carriedItem. This is the plain
                    // drop.
                    aM.PlaySound("Drop");

                    // PutDown runs before the move, then the item is lowered one unit from where
                    // it is: an item at y 3.5 ends at y 2.5.
                    carriedScript.PutDown();

                    //put it down to next postion 
                    carriedItem.transform.position = new Vector3(carriedItem.transform.position.x,
                                                              carriedItem.transform.position.y - 1,
                                                              carriedItem.transform.position.z);

                    // Clearing occupied and both references lets a later Occupied call start a new
                    // carry. The dropped object stays in the scene.
                    occupied = false;

                    carriedScript = null;
                    carriedItem = null;

                    //Turn All Off
                    woodUI.SetActive(false);
                    metalUI.SetActive(false);
                    oreUI.SetActive(false);
                    plenchUI.SetActive(false);
                }

            }
        }

        // A press waits for the next physics step, so a station or tube takes it before a plain
        // drop does.
        firePressed = false;
        // Presses accumulate with |=, so a press made in a frame with no FixedUpdate is kept until
        // one runs rather than lost.
        fireWaiting |= Input.GetButtonDown("Fire2");
    }

    void FixedUpdate()
    {
        // Copies the latched press into this physics step. firePressed stays set through any
        // further FixedUpdate and OnTriggerStay calls in the same frame until Update clears it.
        firePressed |= fireWaiting;
        fireWaiting = false;
    }

    /// <summary>
    /// Other scripts call this when the carrier takes an item. The item is not actually held until
    /// the coroutine finishes.
    /// </summary>
    public void Occupied(GameObject objectToCarry)
    {
        StartCoroutine(OccupiedAndReady(objectToCarry));
    }

    /// <summary>
    /// Returns occupied, which turns true as soon as Occupied is called, so callers see the carrier
    /// as busy even before the item is assigned.
    /// </summary>
    public bool GetOccupied()
    {
        return occupied;
    }

    /// <summary>
    /// Sets the carrier busy first, so GetOccupied reports true, then waits 0.3 s before storing
    /// the item. A Fire2 press during the wait finds carriedItem null and has no effect.
    /// </summary>
    IEnumerator OccupiedAndReady(GameObject objectToCarry)
    {
        occupied = true;
        yield return new WaitForSeconds(0.3f);
        carriedItem = objectToCarry;
        // Carried objects are expected to have a Resource component, because drops and tube sends
        // call PutDown on it.
        carriedScript = carriedItem.GetComponent<Resource>();

    }
    /// <summary>
    /// Runs for each overlapping trigger during a physics step. The first trigger whose tag fits
    /// the carried item takes the press, and later calls in the same step find carriedItem null.
    /// The carried tag picks one of five blocks; an item with any other tag can still use the tubes
    /// at the end.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (carriedItem != null)
        {
            #region WoodPickUp
            //CarryPickUp Plench
            if (carriedItem.tag == "Wood")
            {
                // A WoodStation turns the carried Wood into a woodPlench at woodSpawn. The log is
                // destroyed rather than put down, so PutDown is not called.
                if (other.gameObject.tag == "WoodStation")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        Instantiate(woodPlench, new Vector3(woodSpawn.transform.position.x, woodSpawn.transform.position.y, woodSpawn.transform.position.z), Quaternion.identity);
                        occupied = false;
                        carriedScript = null;
                        Destroy(carriedItem);
                        // carriedItem is nulled right after Destroy, so the later checks in this
                        // step and in Update see an empty carrier.
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
                // At TubeOne the same object is sent to 2.3 units above TubeTwo, after PutDown:
                // with TubeTwo at (4, 1, 0) the item lands at (4, 3.3, 0). An object tagged
                // TubeTwo must exist, since the destination is found by tag.
                if (other.gameObject.tag == "TubeOne")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        carriedScript.PutDown();
                        occupied = false;
                        carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeTwo").transform.position.x, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.z);

                        carriedScript = null;
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
                else if (other.gameObject.tag == "TubeTwo")
                {
                    // The reverse direction: TubeTwo sends the item to 2.3 units above TubeOne.
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        carriedScript.PutDown();
                        occupied = false;
                        carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeOne").transform.position.x, GameObject.FindGameObjectWithTag("TubeOne").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeOne").transform.position.z);

                        carriedScript = null;
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
            }
            #endregion

            #region MetalPickUp
            //Carry Metal Ingot
            else if (carriedItem.tag == "Metal")
            {
                // Metal at a MetalStation becomes a metalIngot at metalSpawn. As with wood, the
                // carried object is destroyed.
                if (other.gameObject.tag == "MetalStation")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        Instantiate(metalIngot, new Vector3(metalSpawn.transform.position.x, metalSpawn.transform.position.y, metalSpawn.transform.position.z), Quaternion.identity);
                        occupied = false;
                        carriedScript = null;
                        Destroy(carriedItem);
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
                // Tube handling is the same for every carried tag, including the fallback at the
                // end of the chain.
                if (other.gameObject.tag == "TubeOne")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        carriedScript.PutDown();
                        occupied = false;
                        carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeTwo").transform.position.x, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.z);

                        carriedScript = null;
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
                else if (other.gameObject.tag == "TubeTwo")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        carriedScript.PutDown();
                        occupied = false;
                        carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeOne").transform.position.x, GameObject.FindGameObjectWithTag("TubeOne").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeOne").transform.position.z);

                        carriedScript = null;
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
            }
            #endregion

            #region WorkedWoodPickUp
            //Carry Worked Wood
            else if (carriedItem.tag == "WorkedWood")
            {
                if (other.gameObject.tag == "BridgeBuilderLeft")
                {
                    // The trigger's BridgeBuilders component holds hasWood and hasMetal.
                    // WorkedWood delivered when hasMetal is already set builds a bridge at
                    // bridgeSpawnLeft. Otherwise the plank is recorded by setting hasWood and then
                    // destroyed.
                    if (other.gameObject.GetComponent<BridgeBuilders>().hasMetal == true)
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Chain");

                            Instantiate(bridge, new Vector3(bridgeSpawnLeft.transform.position.x, bridgeSpawnLeft.transform.position.y, bridgeSpawnLeft.transform.position.z), Quaternion.identity);
                            occupied = false;
                            carriedScript = null;
                            Destroy(carriedItem);
                            carriedItem = null;

                            woodUI.SetActive(false);
                            metalUI.SetActive(false);
                            oreUI.SetActive(false);
                            plenchUI.SetActive(false);

                            // Only hasMetal is cleared; this plank went straight into the bridge,
                            // so hasWood was never set for it.
                            other.gameObject.GetComponent<BridgeBuilders>().hasMetal = false;
                        }
                    }
                    else
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Drop");

                            // Setting hasWood when it is already true leaves it true, so a second
                            // plank delivered before any metal is destroyed without adding stock.
                            other.gameObject.GetComponent<BridgeBuilders>().hasWood = true;
                            occupied = false;
                            carriedScript = null;
                            Destroy(carriedItem);
                            carriedItem = null;

                            woodUI.SetActive(false);
                            metalUI.SetActive(false);
                            oreUI.SetActive(false);
                            plenchUI.SetActive(false);
                        }
                    }
                }
                else if (other.gameObject.tag == "BridgeBuilderRight")
                {
                    // Same rules as the left builder, but the bridge appears at bridgeSpawnRight.
                    // Each builder reads and writes the flags on its own component.
                    if (other.gameObject.GetComponent<BridgeBuilders>().hasMetal == true)
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Chain");

                            Instantiate(bridge, new Vector3(bridgeSpawnRight.transform.position.x, bridgeSpawnRight.transform.position.y, bridgeSpawnRight.transform.position.z), Quaternion.identity);
                            occupied = false;
                            carriedScript = null;
                            Destroy(carriedItem);
                            carriedItem = null;

                            woodUI.SetActive(false);
                            metalUI.SetActive(false);
                            oreUI.SetActive(false);
                            plenchUI.SetActive(false);

                            other.gameObject.GetComponent<BridgeBuilders>().hasMetal = false;
                        }
                    }
                    else
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Drop");

                            other.gameObject.GetComponent<BridgeBuilders>().hasWood = true;
                            occupied = false;
                            carriedScript = null;
                            Destroy(carriedItem);
                            carriedItem = null;

                            woodUI.SetActive(false);
                            metalUI.SetActive(false);
                            oreUI.SetActive(false);
                            plenchUI.SetActive(false);
                        }
                    }
                }
                if (other.gameObject.tag == "TubeOne")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        carriedScript.PutDown();
                        occupied = false;
                        carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeTwo").transform.position.x, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.z);

                        carriedScript = null;
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
                else if (other.gameObject.tag == "TubeTwo")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        carriedScript.PutDown();
                        occupied = false;
                        carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeOne").transform.position.x, GameObject.FindGameObjectWithTag("TubeOne").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeOne").transform.position.z);

                        carriedScript = null;
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
            }
            #endregion

            #region WorkedMetalPickUp
            //Carry Worked Metal
            else if (carriedItem.tag == "WorkedMetal")
            {
                if (other.gameObject.tag == "BridgeBuilderLeft")
                {
                    // Mirror of the WorkedWood rules. Metal completes a builder that already has
                    // wood and clears hasWood; otherwise it sets hasMetal. Example: wood first
                    // sets hasWood, then metal spawns the bridge and resets hasWood, leaving both
                    // flags false.
                    if (other.gameObject.GetComponent<BridgeBuilders>().hasWood == true)
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Chain");

                            Instantiate(bridge, new Vector3(bridgeSpawnLeft.transform.position.x, bridgeSpawnLeft.transform.position.y, bridgeSpawnLeft.transform.position.z), Quaternion.identity);
                            occupied = false;
                            carriedScript = null;
                            Destroy(carriedItem);
                            carriedItem = null;

                            woodUI.SetActive(false);
                            metalUI.SetActive(false);
                            oreUI.SetActive(false);
                            plenchUI.SetActive(false);

                            other.gameObject.GetComponent<BridgeBuilders>().hasWood = false;
                        }
                    }
                    else
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Drop");

                            other.gameObject.GetComponent<BridgeBuilders>().hasMetal = true;
                            occupied = false;
                            carriedScript = null;
                            Destroy(carriedItem);
                            carriedItem = null;

                            woodUI.SetActive(false);
                            metalUI.SetActive(false);
                            oreUI.SetActive(false);
                            plenchUI.SetActive(false);
                        }
                    }
                }
                else if (other.gameObject.tag == "BridgeBuilderRight")
                {
                    if (other.gameObject.GetComponent<BridgeBuilders>().hasWood == true)
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Chain");

                            Instantiate(bridge, new Vector3(bridgeSpawnRight.transform.position.x, bridgeSpawnRight.transform.position.y, bridgeSpawnRight.transform.position.z), Quaternion.identity);
                            occupied = false;
                            carriedScript = null;
                            Destroy(carriedItem);
                            carriedItem = null;

                            woodUI.SetActive(false);
                            metalUI.SetActive(false);
                            oreUI.SetActive(false);
                            plenchUI.SetActive(false);

                            other.gameObject.GetComponent<BridgeBuilders>().hasWood = false;
                        }
                    }
                    else
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Drop");

                            other.gameObject.GetComponent<BridgeBuilders>().hasMetal = true;
                            occupied = false;
                            carriedScript = null;
                            Destroy(carriedItem);
                            carriedItem = null;

                            woodUI.SetActive(false);
                            metalUI.SetActive(false);
                            oreUI.SetActive(false);
                            plenchUI.SetActive(false);
                        }
                    }
                }
                if (other.gameObject.tag == "TubeOne")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        carriedScript.PutDown();
                        occupied = false;
                        carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeTwo").transform.position.x, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.z);

                        carriedScript = null;
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
                else if (other.gameObject.tag == "TubeTwo")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        carriedScript.PutDown();
                        occupied = false;
                        carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeOne").transform.position.x, GameObject.FindGameObjectWithTag("TubeOne").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeOne").transform.position.z);

                        carriedScript = null;
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
            }
            #endregion

            #region Bridge Section
            //Fix Bridge Brute
            else if (carriedItem.tag == "BridgePiece")
            {
                // A carried BridgePiece used inside a BrokenBridge trigger calls PlaceBridge on
                // the BridgeScript found on the trigger or its parents. The piece is then
                // destroyed.
                if (other.gameObject.tag == "BrokenBridge")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");

                        other.GetComponentInParent<BridgeScript>().PlaceBridge();
                        occupied = false;
                        carriedScript = null;
                        Destroy(carriedItem);
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
            }
            #endregion

            else if (other.gameObject.tag == "TubeOne")
            {
                // Fallback for items whose tag matches none of the five blocks above, so they can
                // still travel between the tubes. A BridgePiece never reaches here, because its
                // own block already matched, so it cannot use the tubes.
                if (firePressed)
                {
                    aM.PlaySound("Drop");

                    carriedScript.PutDown();
                    occupied = false;
                    carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeTwo").transform.position.x, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeTwo").transform.position.z);

                    carriedScript = null;
                    carriedItem = null;

                    woodUI.SetActive(false);
                    metalUI.SetActive(false);
                    oreUI.SetActive(false);
                    plenchUI.SetActive(false);
                }
            }
            else if (other.gameObject.tag == "TubeTwo")
            {
                if (firePressed)
                {
                    aM.PlaySound("Drop");

                    carriedScript.PutDown();
                    occupied = false;
                    carriedItem.transform.position = new Vector3(GameObject.FindGameObjectWithTag("TubeOne").transform.position.x, GameObject.FindGameObjectWithTag("TubeOne").transform.position.y + 2.3f, GameObject.FindGameObjectWithTag("TubeOne").transform.position.z);

                    carriedScript = null;
                    carriedItem = null;

                    woodUI.SetActive(false);
                    metalUI.SetActive(false);
                    oreUI.SetActive(false);
                    plenchUI.SetActive(false);
                }
            }
        }

    }

    private void OnCollisionEnter(Collision other)
    {
        // Any collision contact blocks the plain drop in Update until the next exit event clears
        // the flag.
        hitAThing = true;
    }

    private void OnCollisionExit(Collision other)
    {
        hitAThing = false; 
    }
}
