/*
 * Ends the level once both finish triggers hold their player: it shows hearts, shows the end image
 * three seconds later, and then lets the options button load build scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckEnd : MonoBehaviour
{
    public CheckBot botChecker;
    public CheckSlime slimeChecker;
    public GameObject hearts;
    public GameObject endImage;
    public bool ended;
    void Start()
    {
        hearts.SetActive(false);
    }
    void Update()
    {
        if (botChecker.BotFinish == true && slimeChecker.SlimeFinish == true)
        {
            hearts.SetActive(true);
            // This check repeats every frame while both flags hold, so a coroutine is started each
            // such frame.
            StartCoroutine("EndImage");
        }

        if (Input.GetButtonDown("options") && ended == true)
        {
            SceneManager.LoadScene(0);
            Debug.Log("Opfjfidmks");
        }
    }
    public IEnumerator EndImage()
    {
        yield return new WaitForSeconds(3.0f);
        endImage.SetActive(true);


        ended = true;
    }
}
