/*
 * An item a player can carry or consume. Fire1 and Fire2 presses are latched per frame and handed
 * to OnTriggerStay through FixedUpdate. A press inside a player's pickup trigger does one of two
 * things. It consumes a Battery for player one or a Carrot for player two, or it attaches the item
 * to that player's pickup point and tells their carrier script. From then on the item follows that
 * point until PutDown, which ResourcePickUp calls, releases it.
 */
using UnityEngine;

public class Resource : MonoBehaviour
{
    private bool pickedUpOne;
    private bool pickedUpTwo;
    private Transform pickUpPlayerOne;
    private Transform pickUpPlayerTwo;
    private ResourcePickUp interactingPlayer;
    private ResourcePickUp2 interactingPlayer2;
    private PlayerController playerOneStamina;
    private PlayerController2 playerTwoStamina;
    private BoxCollider myBC;
    private AudioManager aM;
    private bool fireOneWaiting;
    private bool fireTwoWaiting;
    private bool fireOnePressed;
    private bool fireTwoPressed;

    void Awake()
    {
        // Objects with these four tags must exist whenever an item wakes, including items
        // instantiated later, since each lookup result is dereferenced at once.
        pickUpPlayerOne = GameObject.FindGameObjectWithTag("PickUpPlayerOne").transform;
        pickUpPlayerTwo = GameObject.FindGameObjectWithTag("PickUpPlayerTwo").transform;

        playerOneStamina = GameObject.FindGameObjectWithTag("PlayerOne").GetComponent<PlayerController>();
        playerTwoStamina = GameObject.FindGameObjectWithTag("PlayerTwo").GetComponent<PlayerController2>();

        myBC = GetComponent<BoxCollider>();

        // An AudioManager must be in the scene, because every use below calls PlaySound on it.
        aM = FindObjectOfType<AudioManager>();
    }

    void Update()
    {
        // Following works by copying the pickup point's position each frame, not by parenting, so
        // the item's rotation is not carried.
        if(pickedUpOne == true)
        {
            gameObject.transform.position = pickUpPlayerOne.position;
        }

        if (pickedUpTwo == true)
        {
            gameObject.transform.position = pickUpPlayerTwo.position;
        }

        // A press is read every frame and waits for the next physics step, which alone sees it.
        fireOneWaiting |= Input.GetButtonDown("Fire1");
        fireTwoWaiting |= Input.GetButtonDown("Fire2");
    }

    void FixedUpdate()
    {
        // A press is visible to OnTriggerStay for one physics step only; later steps in the same
        // frame see false.
        fireOnePressed = fireOneWaiting;
        fireTwoPressed = fireTwoWaiting;
        fireOneWaiting = false;
        fireTwoWaiting = false;
    }

    void OnTriggerStay(Collider other)
    {
       
            if (other.gameObject.tag == "PickUpPlayerOne")
            {
                interactingPlayer = other.GetComponent<ResourcePickUp>();

                // GetOccupied turns true as soon as pickup starts, so a player who is already
                // carrying neither eats nor grabs.
                if(gameObject.tag == "Battery" && fireOnePressed && interactingPlayer.GetOccupied() == false)
                {
                    // The sound is found by name prefix in AudioManager.
                    aM.PlaySound("Charge");
                    playerOneStamina.Eat();
                    // Destroyed at the end of the frame. The press reaches only one physics step,
                    // so it is eaten once.
                    Destroy(gameObject);
                }

                else if (fireOnePressed && interactingPlayer.GetOccupied() == false)
                {
                    aM.PlaySound("Pick");
                    pickedUpOne = true;
                    // With the collider off, the carried item raises no more trigger events until
                    // PutDown turns it back on.
                    myBC.enabled = false;
                    // Hands the item to player one's carrier, which marks itself occupied now and
                    // takes the item 0.3 s later.
                    interactingPlayer.Occupied(gameObject); 
                }
            }

            if (other.gameObject.tag == "PickUpPlayerTwo")
            {
                interactingPlayer2 = other.GetComponent<ResourcePickUp2>();

                // Mirrors player one's branch, using Fire2, ResourcePickUp2 and the Carrot tag.
                if (gameObject.tag == "Carrot" && fireTwoPressed && interactingPlayer2.GetOccupied() == false)
                {
                    aM.PlaySound("Eat");
                    playerTwoStamina.Eat();
                    Destroy(gameObject);
                }

                else if (fireTwoPressed && interactingPlayer2.GetOccupied() == false)
                {
                    aM.PlaySound("Pick");
                    pickedUpTwo = true;
                    myBC.enabled = false;
                    interactingPlayer2.Occupied(gameObject); 
                }
            }

    }

    public void PutDown()
    {
        // Clears both carry flags so Update stops moving the item, and re-enables the collider so
        // the item can be picked up again.
        pickedUpOne = false;
        pickedUpTwo = false;
        myBC.enabled = true;
    }
}
