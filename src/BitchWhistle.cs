using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;

/// <summary>
/// Plays the whistle event in a loop from this object's position.
/// </summary>
public class BitchWhistle : MonoBehaviour
{
    [EventRef] public string BitchWhistleEvent;

    public float WhistleFrequency = 5f;     // how many seconds to wait between audio replays

    private void Start()
    {
        StartCoroutine(BitchWhistleEnumerator());
    }

    IEnumerator BitchWhistleEnumerator()
    {
        // A random first delay between 0 and WhistleFrequency keeps several whistlers from
        // sounding together.
        yield return new WaitForSeconds(Random.Range(0, WhistleFrequency));

        while (true)
        {
            RuntimeManager.PlayOneShot(BitchWhistleEvent, transform.position); 
            yield return new WaitForSeconds(WhistleFrequency);      // wait X seconds until repeat the loop
        }
    }
}
