/*
 * Plays one of two FMOD sounds at the first contact point of a collision. A Player-tagged hit
 * plays the car sound, and any other contact plays the ground sound. Both share one
 * hitSoundCoroutine, so a sound of either kind blocks both for two seconds.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class HitSoundTrashBin : MonoBehaviour
{
    [EventRef] public string FmodTrashCanHitsCar;
    [EventRef] public string FmodTrashCanHitsGround;
    Coroutine hitSoundCoroutine;

    /// <summary>
    /// Unlike the other hit-sound components, Awake leaves the Rigidbody as it is. The bin can
    /// therefore be knocked over and land, which triggers the ground sound.
    /// </summary>
    private void Awake()
    {
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (hitSoundCoroutine == null)
            {
                hitSoundCoroutine = StartCoroutine(SDTrashBinHitsCar(collision.contacts[0].point));
            }
        }
        else
        {
            // A Player hit followed by a ground landing inside two seconds plays only the car
            // sound.
            if (hitSoundCoroutine == null)
            {
                hitSoundCoroutine = StartCoroutine(SDTrashBinHitsGround(collision.contacts[0].point));
            }
        }
    }

    IEnumerator SDTrashBinHitsCar(Vector3 HitPosition)
    {
        RuntimeManager.PlayOneShot(FmodTrashCanHitsCar, HitPosition);
        yield return new WaitForSeconds(2f);
        hitSoundCoroutine = null;
        yield return null;
    }

    IEnumerator SDTrashBinHitsGround(Vector3 HitPosition)
    {
        RuntimeManager.PlayOneShot(FmodTrashCanHitsGround, HitPosition);
        yield return new WaitForSeconds(2f);
        // Clearing the shared handle ends the cooldown for both sounds.
        hitSoundCoroutine = null;
        yield return null;
    }
}
