/*
 * Plays an FMOD hit sound at the first contact point when a Player-tagged object hits this letter
 * box. hitSoundCoroutine stays set for two seconds, and hits during that time are ignored.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class HitSoundLetterBox : MonoBehaviour
{
    [EventRef] public string FmodHitEvent;
    Coroutine hitSoundCoroutine;

    private void Awake()
    {
        // Kinematic, so the collision never moves the letter box.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player" && hitSoundCoroutine == null)
        {
            hitSoundCoroutine = StartCoroutine(SDLetterBox(collision.contacts[0].point));
        }
    }

    IEnumerator SDLetterBox(Vector3 HitPosition)
    {
        RuntimeManager.PlayOneShot(FmodHitEvent, HitPosition);
        yield return new WaitForSeconds(2f);
        // Clearing the handle ends the two-second cooldown.
        hitSoundCoroutine = null;
        yield return null;
    }
}
