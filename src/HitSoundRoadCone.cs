/*
 * Plays FmodRoadConeHittenByCar where a Player-tagged object first touches this cone. A two-second
 * cooldown is held by the stored coroutine handle, so repeated contacts during a scrape play only
 * once.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class HitSoundRoadCone : MonoBehaviour
{
    [EventRef] public string FmodRoadConeHittenByCar;

    Coroutine hitSoundCoroutine;

    private void Awake()
    {
        // Kinematic, so collisions do not move the cone.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player" && hitSoundCoroutine == null)
        {
            hitSoundCoroutine = StartCoroutine(SDRoadCone(collision.contacts[0].point));
        }
    }

    IEnumerator SDRoadCone(Vector3 HitPosition)
    {
        RuntimeManager.PlayOneShot(FmodRoadConeHittenByCar, HitPosition);
        yield return new WaitForSeconds(2f);
        // Clearing the handle ends the cooldown.
        hitSoundCoroutine = null;
        yield return null;
    }
}
