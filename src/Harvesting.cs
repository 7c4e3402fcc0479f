using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hold-to-harvest node. Holding the harvest button inside its trigger fills the bar and spawns a
/// resource each time it fills.
/// </summary>
public class Harvesting : MonoBehaviour
{
    public GameObject harvestResource;
    public Transform spawnLocation;
    public Image harvestBar;
    public float maxHarvestTime;
    public float currentHarvestTimer;
    public bool harvesting;

    // Update is called once per frame
    void Update()
    {
        // This is set before the timer update, so the bar shows the previous frame's value. A
        // maxHarvestTime of 0 gives a division by zero.
        harvestBar.fillAmount = currentHarvestTimer / maxHarvestTime;

        if(harvesting == true)
        {
            currentHarvestTimer += Time.deltaTime;
        }

        else
        {
            // Letting go resets progress, so partial harvests are lost.
            currentHarvestTimer = 0;
        }

        // The timer restarts after each spawn, so holding the button keeps producing one item per
        // maxHarvestTime.
        if(currentHarvestTimer >= maxHarvestTime)
        {
            currentHarvestTimer = 0;
            Instantiate(harvestResource, new Vector3(spawnLocation.transform.position.x, spawnLocation.transform.position.y, spawnLocation.transform.position.z), Quaternion.identity);
        }
    }

    /// <summary>
    /// Either player can start a harvest, but the button events are only seen on frames when this
    /// trigger reports them.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        
            if (other.gameObject.tag == "PickUpPlayerOne")
            {

                if (Input.GetButtonDown("Harvest1"))
                {
                    harvesting = true;
                }

                if (Input.GetButtonUp("Harvest1"))
                {
                    harvesting = false;
                }
            }

            if (other.gameObject.tag == "PickUpPlayerTwo")
            {

                if (Input.GetButtonDown("Harvest2"))
                {
                    harvesting = true;
                }

                if (Input.GetButtonUp("Harvest2"))
                {
                    harvesting = false;
                }
            }
        
    }

    /// <summary>
    /// Any collider leaving stops harvesting, even if a player is still inside.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        harvesting = false;
    }
}
