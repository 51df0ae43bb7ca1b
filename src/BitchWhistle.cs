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
        float tempTimeBetweenWhistles = Random.Range(0, WhistleFrequency);      // at the beginning make the the whistles not sync
        yield return new WaitForSeconds(tempTimeBetweenWhistles);

        while (true)
        {
            RuntimeManager.PlayOneShot(BitchWhistleEvent, transform.position); 
            yield return new WaitForSeconds(WhistleFrequency);      // wait X seconds until repeat the loop
        }
    }
}
