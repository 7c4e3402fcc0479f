/*
 * Holding Space fills harvestBar over maxHarvestTime seconds, and releasing it resets the timer to
 * zero. Reaching the maximum logs and restarts the timer, so with maxHarvestTime 2, holding Space
 * for 4 s logs twice.
 */
using UnityEngine;

public class Testing : MonoBehaviour
{

    public UnityEngine.UI.Image harvestBar;

    public float maxHarvestTime;
    public float currentHarvestTimer; 
    public bool harvesting; 

    void Update()
    {
        harvestBar.fillAmount = currentHarvestTimer / maxHarvestTime;

        if(Input.GetKey(KeyCode.Space))
        {
            harvesting = true;
        }

        if(Input.GetKeyUp(KeyCode.Space))
        {
            harvesting = false;
        }
        
        if(harvesting)
        {
            currentHarvestTimer = currentHarvestTimer + Time.deltaTime;
        }

        else
        {
            currentHarvestTimer = 0; 
        }

        if (currentHarvestTimer >= maxHarvestTime)
        {
            Debug.Log("Harvested");
            currentHarvestTimer = 0;
        }
    }
}
