/*
 * Runs a harvest spot. While a player holds their harvest button inside this trigger, a timer
 * fills a UI bar, and each full bar spawns one resource at spawnLocation and restarts. Button
 * edges are latched in Update and copied in FixedUpdate. OnTriggerStay, which runs in that same
 * physics step, reads them, so a press made in any frame reaches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Harvesting : MonoBehaviour
{
    public GameObject harvestResource;
    public Transform spawnLocation;
    public Image harvestBar;
    public float maxHarvestTime;
    public float currentHarvestTimer;
    public bool harvesting;
    private bool pressOneWaiting;
    private bool releaseOneWaiting;
    private bool pressTwoWaiting;
    private bool releaseTwoWaiting;
    private bool pressOne;
    private bool releaseOne;
    private bool pressTwo;
    private bool releaseTwo;

    // Update is called once per frame
    void Update()
    {
        // The bar uses the timer before this frame's advance. With maxHarvestTime 4 and a timer of
        // 1, the bar is a quarter full.
        harvestBar.fillAmount = currentHarvestTimer / maxHarvestTime;

        if(harvesting == true)
        {
            currentHarvestTimer += Time.deltaTime;
        }

        else
        {
            // Any frame without harvesting resets progress, so a harvest must be held without a
            // break.
            currentHarvestTimer = 0;
        }

        // With maxHarvestTime 4, four seconds of holding spawn one resource and restart from 0.
        // Any overshoot from the last frame is dropped.
        if(currentHarvestTimer >= maxHarvestTime)
        {
            currentHarvestTimer = 0;
            Instantiate(harvestResource, new Vector3(spawnLocation.transform.position.x, spawnLocation.transform.position.y, spawnLocation.transform.position.z), Quaternion.identity);
        }

        // Button events are read every frame and wait for the next physics step, which alone sees
        // them.
        pressOneWaiting |= Input.GetButtonDown("Harvest1");
        releaseOneWaiting |= Input.GetButtonUp("Harvest1");
        pressTwoWaiting |= Input.GetButtonDown("Harvest2");
        releaseTwoWaiting |= Input.GetButtonUp("Harvest2");
    }

    void FixedUpdate()
    {
        // Copying and then clearing hands each latched edge to one physics step. If a frame runs
        // several steps, only the first sees the edges.
        pressOne = pressOneWaiting;
        releaseOne = releaseOneWaiting;
        pressTwo = pressTwoWaiting;
        releaseTwo = releaseTwoWaiting;
        pressOneWaiting = false;
        releaseOneWaiting = false;
        pressTwoWaiting = false;
        releaseTwoWaiting = false;
    }

    /// <summary>
    /// Either player can start a harvest with a press inside the trigger.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        
            // Both pickup tags can be inside at once. A press by either player sets harvesting and
            // a release by either clears it, so one player letting go stops the other's harvest.
            if (other.gameObject.tag == "PickUpPlayerOne")
            {

                if (pressOne)
                {
                    harvesting = true;
                }

                // Checked after the press, so a press and a release landing in the same step leave
                // harvesting off.
                if (releaseOne)
                {
                    harvesting = false;
                }
            }

            if (other.gameObject.tag == "PickUpPlayerTwo")
            {

                if (pressTwo)
                {
                    harvesting = true;
                }

                if (releaseTwo)
                {
                    harvesting = false;
                }
            }
        
    }

    void OnTriggerExit(Collider other)
    {
        // Any collider leaving, whatever its tag, stops the harvest, and the next Update resets
        // the timer to 0.
        harvesting = false;
    }
}
