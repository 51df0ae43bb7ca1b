/*
 * Plays an FMOD hit sound at the first contact point when a Player-tagged object hits this
 * dumpster. While the coroutine is stored in hitSoundCoroutine, more Player hits are ignored,
 * which gives a two-second cooldown.
 */
using FMOD.Studio;
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class HitSoundDumpster : MonoBehaviour
{
    [EventRef] public string FmodHitEvent;
    Coroutine hitSoundCoroutine;

    private void Awake()
    {
        // Kinematic, so the dumpster stays in place when the player hits it.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player" && hitSoundCoroutine == null)
        {
            hitSoundCoroutine = StartCoroutine(SDDumpsterHitten(collision.contacts[0].point));
        }
    }

    IEnumerator SDDumpsterHitten(Vector3 HitPosition)
    {
        RuntimeManager.PlayOneShot(FmodHitEvent, HitPosition);
        yield return new WaitForSeconds(2f);
        // Clearing the handle ends the cooldown. The next Player hit can then play again.
        hitSoundCoroutine = null;
        yield return null;
    }
}
