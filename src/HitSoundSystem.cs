/*
 * A general hit-sound component that plays FmodHitEvent at the contact point when a Player-tagged
 * object collides with it. Contacts within two seconds of a played sound are ignored, while
 * hitSoundCoroutine is non-null.
 */
using FMODUnity;
using System.Collections;
using UnityEngine;
using FMOD.Studio;

[RequireComponent(typeof(Rigidbody))]
public class HitSoundSystem : MonoBehaviour
{

    [EventRef] public string FmodHitEvent;

    Coroutine hitSoundCoroutine;

    private void Awake()
    {
        // Kinematic, so the object is never shoved by the player's collision.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player" && hitSoundCoroutine == null)
        {
            hitSoundCoroutine = StartCoroutine(SoundDebounce(collision.contacts[0].point));
        }
    }

    IEnumerator SoundDebounce(Vector3 HitPosition)
    {
        RuntimeManager.PlayOneShot(FmodHitEvent, HitPosition);
        yield return new WaitForSeconds(2f);
        // Clearing the handle ends the cooldown.
        hitSoundCoroutine = null;
        yield return null;
    }
}
