using UnityEngine;
using UnityEngine.UI;

public class StartMenu : MonoBehaviour
{
    public UnityEngine.UI.Image[] buttons; 
    public int currentButton = 0;
    private float lastVertical;

    private void Start() 
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The other entries go back to white, so only the selected one shows red.
        foreach (UnityEngine.UI.Image button in buttons)
        {
            button.color = Color.white;
        }
        buttons[currentButton].color = Color.red;

        // A direction moves one entry when it is pressed, not again while it is held.
        if(Input.GetAxisRaw("Vertical") > 0 && lastVertical <= 0)
        {

            if(currentButton == 0)
            {
                // Selection wraps across indices 0 to 3, so buttons needs at least four entries.
                // Up from 0 goes to 3.
                currentButton = 3; 
            }
            else 
            {
                currentButton--; 
            }
        }

        if(Input.GetAxisRaw("Vertical") < 0 && lastVertical >= 0)
        {
            if (currentButton == 3)
            {
                currentButton = 0;
            }
            else
            {
                currentButton++;
            }
        }
        lastVertical = Input.GetAxisRaw("Vertical");
    }
}
