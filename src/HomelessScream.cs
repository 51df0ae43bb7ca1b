using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;

/// <summary>
/// Plays the scream event in a loop from this object's position.
/// </summary>
public class HomelessScream : MonoBehaviour
{
    [EventRef] public string HomelessScreamingEvent;

    public float ScreamFrequency = 5f;      // how many seconds to wait between audio replays

    private void Start()
    {
        StartCoroutine(HomelessScreamingEnumerator());
    }

    IEnumerator HomelessScreamingEnumerator()
    {
        // Delays the first scream so several screamers do not start in sync.
        yield return new WaitForSeconds(Random.Range(0, ScreamFrequency));

        while (true)
        {
            RuntimeManager.PlayOneShot(HomelessScreamingEvent, transform.position);
            yield return new WaitForSeconds(ScreamFrequency);      // wait X seconds until repeat the loop
        }
    }
}
