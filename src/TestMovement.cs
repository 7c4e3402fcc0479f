/*
 * Writes a fixed debug line from each of three private handlers: OnMove, OnHarvest and OnPickup.
 * Update does nothing.
 */
using UnityEngine;

public class TestMovement : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMove()
    {
        Debug.Log("Mofds");
    }

    private void OnHarvest()
    {
        Debug.Log("Moffdsds"); 
    }

    private void OnPickup()
    {
        Debug.Log("Moffdsafdsds"); 
    }
}
