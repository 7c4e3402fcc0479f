using UnityEngine;

public class BridgeScript : MonoBehaviour
{
    public GameObject brokenBridge;
    public GameObject fixedBridge;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Swaps the broken model for the repaired one. Both objects must be assigned in the inspector.
    /// </summary>
    public void PlaceBridge()
    {
        brokenBridge.SetActive(false);
        fixedBridge.SetActive(true);
    }
}
