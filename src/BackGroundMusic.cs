/*
 * Keeps a single music object across scene loads: a copy that finds any other instance during
 * Awake destroys itself.
 */
using UnityEngine;

public class BackGroundMusic : MonoBehaviour
{
    private void Awake()
    {
        int numMusicPlayers = FindObjectsOfType<BackGroundMusic>().Length;
        if (numMusicPlayers != 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
}
