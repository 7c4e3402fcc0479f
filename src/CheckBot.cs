/*
 * Sets BotFinish while an object tagged PlayerOne stays in this trigger and clears it when that
 * object leaves; CheckEnd polls it.
 */
using UnityEngine;

public class CheckBot : MonoBehaviour
{
    public bool BotFinish;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerOne")
        {
            BotFinish = true;
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "PlayerOne")
        {
            BotFinish = false;
        }
    }
}
