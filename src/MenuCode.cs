/*
 * Drives a main menu: StartGame loads the scene at build index 1 and QuitGame exits, while Credit
 * and Controls swap the menu panel for an info panel. Each swap starts a coroutine that raises a
 * flag after 0.3 s. Update then closes whichever panel is flagged on a Harvest1 or Harvest2 press
 * and shows the menu again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MenuCode : MonoBehaviour
{
    public GameObject credits;
    public GameObject controls;
    public GameObject menuScreen;

    private bool controlActive;
    private bool creditActive;
    
    public void StartGame()
    {
        SceneManager.LoadScene(1);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Credit()
    {
        credits.SetActive(true);
        menuScreen.SetActive(false);
        StartCoroutine(startCredits());
    }

    public void Controls()
    {
        controls.SetActive(true);
        menuScreen.SetActive(false); 
        StartCoroutine(startControls());
    }

    private void Update()
    {
        if (controlActive)
        {
            if (Input.GetButtonDown("Harvest1") || Input.GetButtonDown("Harvest2"))
            {
                controls.SetActive(false);
                menuScreen.SetActive(true);
                controlActive = false;
            }
        }
        
        if (creditActive)
        {
            if (Input.GetButtonDown("Harvest1") || Input.GetButtonDown("Harvest2"))
            {
                credits.SetActive(false);
                menuScreen.SetActive(true);
                creditActive = false;
            }
        }
    }

    /// <summary>
    /// The flag is raised only after 0.3 s, so a Harvest press inside that window leaves the newly
    /// opened panel open.
    /// </summary>
    IEnumerator startControls()
    {
        yield return new WaitForSeconds(0.3f);
        controlActive = true;
    }

    IEnumerator startCredits()
    {
        yield return new WaitForSeconds(0.3f);
        creditActive = true;  
    }
}
