/*
 * Holds at most one item for player one and decides what a Fire1 press does with it. Resource
 * calls Occupied, which marks this carrier busy at once and takes the item 0.3 s later. A press is
 * latched in Update, copied to firePressed in FixedUpdate, and seen by OnTriggerStay in that
 * physics step. There a station, tube, bridge builder or broken-bridge trigger transforms or moves
 * the item, and a press still set at the next Update drops the item in place. Each path that lets
 * go clears occupied, carriedItem and carriedScript and hides all four carry icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourcePickUp : MonoBehaviour
{
    private BoxCollider pickUpRange;
    /// <summary>
    /// True from the moment Occupied is called until the item is let go. Resource reads it through
    /// GetOccupied before handing over or consuming anything, so one carrier never takes two items.
    /// </summary>
    private bool occupied;
    /// <summary>
    /// The item in hand. It stays null for the first 0.3 s after pickup, and every branch in Update
    /// and OnTriggerStay needs it to be non-null before it acts.
    /// </summary>
    private GameObject carriedItem;
    private Resource carriedScript;
    /// <summary>
    /// Set while this object's collider is in a physics collision. While it is set, Update neither
    /// shows icons nor drops the item, though trigger targets still work.
    /// </summary>
    private bool hitAThing;
    /// <summary>
    /// Output points. Station products appear at woodSpawn and metalSpawn, and finished bridges at
    /// the spawn matching the builder spot used.
    /// </summary>
    public Transform woodSpawn;
    public Transform metalSpawn;
    public Transform bridgeSpawnLeft;
    public Transform bridgeSpawnRight;
    /// <summary>
    /// Prefabs created when Wood meets a WoodStation, when Metal meets a MetalStation, and when a
    /// builder spot gets its second part.
    /// </summary>
    public GameObject woodPlench;
    public GameObject metalIngot;
    public GameObject bridge;
    private AudioManager aM;
    /// <summary>
    /// fireWaiting holds a Fire1 press until a physics step. firePressed then keeps it from that
    /// step until the next Update clears it.
    /// </summary>
    private bool fireWaiting;
    private bool firePressed;
    /// <summary>
    /// Carry icons, one per carried tag, each hidden again on every release.
    /// </summary>
    public GameObject woodUI;
    public GameObject metalUI;
    public GameObject plenchUI;
    public GameObject oreUI;

    void Awake()
    {
        pickUpRange = GetComponent<BoxCollider>();
        occupied = false;
        carriedItem = null;

        // The first AudioManager found is used; one must exist, because every use and drop path
        // calls PlaySound on it.
        aM = FindObjectOfType<AudioManager>();
    }
    /// <summary>
    /// Shows the carry icon and handles a plain drop. A drop happens only when no trigger target
    /// used the press first.
    /// </summary>
    void Update()
    {
        // Acts only once the item has arrived, 0.3 s after pickup, and while no collision is in
        // progress.
        if(occupied == true && hitAThing == false && carriedItem != null)
        {
            // woodUI shows for Wood, oreUI for Metal, plenchUI for WorkedWood and metalUI for
            // WorkedMetal. An icon stays on until the next release hides all four.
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

            // A press still set here was unused by any trigger since the last Update, because each
            // trigger branch that uses one nulls carriedItem and this block would be skipped. An
            // example is carrying Metal into a WoodStation, where no branch matches.
            if (firePressed)
            {
                aM.PlaySound("Drop");
                // PutDown clears the carry flags, so Resource.Update stops copying the pickup
                // point over the new position, and it re-enables the item's collider.
                carriedScript.PutDown();
                // Lowers the item one unit from where it hung, so y 2.5 becomes 1.5.
                carriedItem.transform.position = new Vector3(carriedItem.transform.position.x , carriedItem.transform.position.y - 1, carriedItem.transform.position.z);
                occupied = false;
                carriedScript = null;
                // Clearing all three fields ends the carry; Resource.GetOccupied callers can now
                // give this player a new item.
                carriedItem = null;

                // All four icons are hidden, whatever was carried.
                woodUI.SetActive(false);
                metalUI.SetActive(false);
                oreUI.SetActive(false);
                plenchUI.SetActive(false);
            }
        }

        // A press waits for the next physics step, so a station or tube takes it before a plain
        // drop does.
        firePressed = false;
        fireWaiting |= Input.GetButtonDown("Fire1");
    }

    void FixedUpdate()
    {
        // OR keeps a press alive if several physics steps run before the next Update. Only Update
        // clears firePressed, so every step until then sees the same press.
        firePressed |= fireWaiting;
        fireWaiting = false;
    }

    public void Occupied(GameObject objectToCarry)
    {
        // Returns at once, but occupied is already true, because StartCoroutine runs the coroutine
        // up to its first yield before returning.
        StartCoroutine(OccupiedAndReady(objectToCarry));
    }

    public bool GetOccupied()
    {
        return occupied;
    }

    /// <summary>
    /// Marks the carrier busy now and attaches the item after a delay. During that delay
    /// carriedItem is still null, so the same press that picked the item up finds no branch here or
    /// in Update and cannot also drop it.
    /// </summary>
    IEnumerator OccupiedAndReady(GameObject objectToCarry)
    {
        occupied = true;
        // Scaled time, so the wait does not advance while ForcedTutorial holds timeScale at 0.
        yield return new WaitForSeconds(0.3f);
        carriedItem = objectToCarry;
        // The item must carry a Resource component, because the drop and tube paths call PutDown
        // on it.
        carriedScript = carriedItem.GetComponent<Resource>();
    }
    /// <summary>
    /// Runs once per overlapping trigger in each physics step. The first branch that uses the item
    /// nulls carriedItem, so a single press is spent on at most one target even when several
    /// triggers overlap.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if(carriedItem != null)
        {
            if (carriedItem.tag == "Wood")
            {
                // Wood delivered to a WoodStation becomes a woodPlench at woodSpawn. The carried
                // Wood is destroyed, so PutDown is not called.
                if (other.gameObject.tag == "WoodStation")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");
                        Instantiate(woodPlench, new Vector3(woodSpawn.transform.position.x, woodSpawn.transform.position.y, woodSpawn.transform.position.z), Quaternion.identity);
                        occupied = false;
                        carriedScript = null;
                        // Destroy takes effect later in the frame. Nulling carriedItem right after
                        // is what stops Update and the other trigger callbacks from touching the
                        // item.
                        Destroy(carriedItem);
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }

                else if (other.gameObject.tag == "TubeOne")
                {
                    // TubeOne sends the item to TubeTwo. For example, TubeTwo at (10, 0, 4) places
                    // the item at (10, 2.3, 4).
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");
                        // PutDown comes with the move so the item stays where it lands instead of
                        // following the pickup point, and so it can be picked up there.
                        carriedScript.PutDown();
                        occupied = false;
                        // TubeTwo is looked up by tag three times here, so an object with that tag
                        // must exist when a tube is used.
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
                    // Mirror of the TubeOne case: the item lands 2.3 units above TubeOne.
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");
                        carriedScript.PutDown();
                        occupied = false;
                        // TubeOne must exist under its tag whenever this path runs.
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

            else if (carriedItem.tag == "Metal")
            {
                if (other.gameObject.tag == "MetalStation")
                {
                    // Metal delivered to a MetalStation becomes a metalIngot at metalSpawn, and
                    // the Metal is destroyed.
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");
                        Instantiate(metalIngot, new Vector3(metalSpawn.transform.position.x, metalSpawn.transform.position.y, metalSpawn.transform.position.z), Quaternion.identity);
                        occupied = false;
                        carriedScript = null;
                        // As with Wood, the item is destroyed instead of put down, so its collider
                        // is never re-enabled.
                        Destroy(carriedItem);
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }

                else if (other.gameObject.tag == "TubeOne")
                {
                    // Metal passes through the tubes exactly as Wood does.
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
                    // The return direction for Metal, landing above TubeOne.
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

            else if (carriedItem.tag == "WorkedWood")
            {
                // A builder spot completes a bridge once it holds one plank and one ingot, in
                // either order. The flags live on the spot's BridgeBuilders component, which the
                // trigger object must have.
                if (other.gameObject.tag == "BridgeBuilderLeft")
                {
                    // With metal already waiting, this plank completes the set. A bridge appears
                    // at bridgeSpawnLeft and hasMetal is cleared, so the spot is empty again,
                    // since hasWood was never set.
                    if(other.gameObject.GetComponent<BridgeBuilders>().hasMetal == true)
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Chain");
                            // Each completed pair yields one bridge object; two pairs at the same
                            // spot give two bridges.
                            Instantiate(bridge, new Vector3(bridgeSpawnLeft.transform.position.x, bridgeSpawnLeft.transform.position.y, bridgeSpawnLeft.transform.position.z), Quaternion.identity);
                            occupied = false;
                            carriedScript = null;
                            Destroy(carriedItem);
                            carriedItem = null;

                            woodUI.SetActive(false);
                            metalUI.SetActive(false);
                            oreUI.SetActive(false);
                            plenchUI.SetActive(false);

                            // Clearing the stored part resets the spot for the next pair.
                            other.gameObject.GetComponent<BridgeBuilders>().hasMetal = false;
                        }
                    }

                   else if (firePressed)
                   {
                        // Without metal, the plank is stored: hasWood is set and the item
                        // destroyed. A plank brought while hasWood is already true is destroyed as
                        // well, and the flag simply stays true.
                        aM.PlaySound("Drop");
                        // For example, a plank then an ingot at the left spot: hasWood turns true,
                        // then the WorkedMetal branch sees it, spawns the bridge and clears
                        // hasWood.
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

                else if (other.gameObject.tag == "BridgeBuilderRight")
                {
                    // Same rules as the left spot, but the bridge appears at bridgeSpawnRight, and
                    // each spot keeps its own flags.
                    if (other.gameObject.GetComponent<BridgeBuilders>().hasMetal == true)
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Chain");
                            // The right spot's bridge appears at its own spawn point, independent
                            // of the left.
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

                    else if (firePressed)
                    {
                        // Stores the plank at the right spot when it has no metal yet.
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

                else if (other.gameObject.tag == "TubeOne")
                {
                    // Worked parts can also go through either tube instead of being delivered.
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
                    // Return direction for planks, landing above TubeOne.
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

            else if (carriedItem.tag == "WorkedMetal")
            {
                if (other.gameObject.tag == "BridgeBuilderLeft")
                {
                    // Mirror of the plank case: an ingot completes a spot that already holds wood,
                    // or else it is stored as hasMetal.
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
                            // Clearing hasWood empties the spot again; hasMetal was never set on
                            // this path.
                            other.gameObject.GetComponent<BridgeBuilders>().hasWood = false;
                        }
                    }

                    else if (firePressed)
                    {
                        aM.PlaySound("Drop");
                        // An ingot brought while hasMetal is already true is destroyed, and the
                        // flag stays true.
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

                else if (other.gameObject.tag == "BridgeBuilderRight")
                {
                    // Right-spot mirror of the ingot rules.
                    if (other.gameObject.GetComponent<BridgeBuilders>().hasWood == true)
                    {
                        if (firePressed)
                        {
                            aM.PlaySound("Chain");
                            // Bridge appears at bridgeSpawnRight.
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

                    else if (firePressed)
                    {
                        aM.PlaySound("Drop");
                        // Stores the ingot at the right spot when it has no wood yet.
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

                else if (other.gameObject.tag == "TubeOne")
                {
                    // Ingots use the tubes like every other part.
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
                    // Return direction for ingots.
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

            else if (carriedItem.tag == "BridgePiece")
            {
                // A finished bridge can be used only on a BrokenBridge trigger. It never reaches
                // the tube branches below, because this branch already matched its tag.
                if(other.gameObject.tag == "BrokenBridge")
                {
                    if (firePressed)
                    {
                        aM.PlaySound("Drop");
                        // GetComponentInParent searches the trigger object and its parents for
                        // BridgeScript. PlaceBridge hides the broken model and shows the fixed
                        // one.
                        other.GetComponentInParent<BridgeScript>().PlaceBridge();
                        occupied = false;
                        carriedScript = null;
                        // The bridge item is consumed; one piece repairs one broken bridge.
                        Destroy(carriedItem);
                        carriedItem = null;

                        woodUI.SetActive(false);
                        metalUI.SetActive(false);
                        oreUI.SetActive(false);
                        plenchUI.SetActive(false);
                    }
                }
            }

          

            else if (other.gameObject.tag == "TubeOne")
            {
                // Reached only when the carried tag is none of Wood, Metal, WorkedWood,
                // WorkedMetal or BridgePiece, so any other item can still use the tubes.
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
                // Return direction for those other items, landing above TubeOne.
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

    /// <summary>
    /// A single flag, not a count: entering any collision sets it, and leaving any one clears it
    /// even if another contact remains.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        hitAThing = true;
    }

    private void OnCollisionExit(Collision other)
    {
        // Once cleared, the next Update can show icons and drop again.
        hitAThing = false;
    }
   
}
