using UnityEngine;

/// <summary>
/// Has no behaviour. The empty Start and Update bodies make it a placeholder component.
/// </summary>
public class GrabController : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
