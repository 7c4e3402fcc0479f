/*
 * Plays a clip chosen by name prefix through one shared AudioSource. Each match restarts playback,
 * so the last matching clip in the array is the one heard.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource source;
    public AudioClip[] clips;

    public void PlaySound(string songName)
    {
        foreach (AudioClip song in clips)
        { 
            if(song.name.StartsWith(songName))
            {
                source.clip = song;
                source.Play();
            }
        }
    }
}
