/*
 * Sets SlimeFinish while an object tagged PlayerTwo stays in this trigger and clears it when that
 * object leaves; CheckEnd polls it.
 */
using UnityEngine;

public class CheckSlime : MonoBehaviour
{
    public bool SlimeFinish;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerTwo")
        {
            SlimeFinish = true;
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "PlayerTwo")
        {
            SlimeFinish = false;
        }
    }
}
