/*
 * Two parameterless methods, each of which plays an FMOD one-shot sound at this object's position.
 */
using UnityEngine;
using FMODUnity;

public class BossWalk : MonoBehaviour
{
    void Bosswalk()
    {
        RuntimeManager.PlayOneShot("event:/InGame/BossWalk", GetComponent<Transform>().position);
    }

    void Hit()
    {
        RuntimeManager.PlayOneShot("event:/InGame/EnemyHit", GetComponent<Transform>().position);
    }
}
