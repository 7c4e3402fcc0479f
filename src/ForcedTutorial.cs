/*
 * Freezes game time and shows the tutorial screen at scene start. Either harvest button dismisses
 * it and restores time, but only after two real seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForcedTutorial : MonoBehaviour
{
    public GameObject tutorialScreen;
    private bool canContinue;
    void Start()
    {
        Time.timeScale = 0;
        canContinue = false;
        tutorialScreen.SetActive(true);
        StartCoroutine(StartTutorial());
    }

    void Update()
    {
        if (canContinue)
        {
            if (Input.GetButtonDown("Harvest1") ||Input.GetButtonDown("Harvest2"))
            {
                tutorialScreen.SetActive(false);
                Time.timeScale = 1;
            }
        }
    }

    IEnumerator StartTutorial()
    {
        // A realtime wait is needed because timeScale is 0 here, and a scaled WaitForSeconds would
        // not finish.
        yield return new WaitForSecondsRealtime(2f);
        canContinue = true;
    }
}
