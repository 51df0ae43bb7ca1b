/*
 * Blinks TargetToBlink forever by flipping its active state every BlinkFrequency seconds, starting
 * from Start. The first flip comes after one full interval, not at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoysBlink : MonoBehaviour
{
    public float BlinkFrequency = 1f;

    public GameObject TargetToBlink;

    void Start()
    {
       
        StartCoroutine(Blink());

    }

    IEnumerator Blink()
    {
        
        while (true)
        {
            yield return new WaitForSeconds(BlinkFrequency);

            TargetToBlink.SetActive(!TargetToBlink.activeSelf);
        }
    }

}
