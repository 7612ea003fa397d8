/*
 * Plays the FMOD hero-death one-shot at this object's position when DeathSound is called.
 */
using UnityEngine;

    public class Death : MonoBehaviour
    {
        public void DeathSound()
        {
            FMODUnity.RuntimeManager.PlayOneShot("event:/InGame/HeroDeath", transform.position);
        }
    }
