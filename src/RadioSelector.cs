/*
 * Runs one looping FMOD radio event and moves its "Radio Selector" parameter between stations.
 * Start creates and starts the instance, and Update writes radioSwitchValue every frame.
 * SwitchRadio glides to the next station over TimeForTransitions seconds. Stations go back and
 * forth between 0 and 2, as 0→1→2→1→0. OnDestroy stops the event with a fade-out and releases it.
 */
using FMOD.Studio;
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RadioSelector : MonoBehaviour
{
    public static RadioSelector Singleton;

    [EventRef] public string FmodEventToPlay;

    EventInstance actualEventInstance;

    public int RadioID;
    private float radioSwitchValue;
    public float TimeForTransitions = 1;

    bool radioDirection;

    private void OnEnable()
    {
        // The most recently enabled selector becomes Singleton.
        Singleton = this;
    }

    void Start()
    {
        actualEventInstance = RuntimeManager.CreateInstance(FmodEventToPlay);
        actualEventInstance.start();
    }

    void Update()
    {
        actualEventInstance.setParameterValue("Radio Selector", radioSwitchValue);
    }

    public void SwitchRadio()
    {
        StartCoroutine(RadioSwitchCore());
    }

    IEnumerator RadioSwitchCore()
    {
        // Direction flips only at the ends, 2 and 0. At 1 the previous direction is kept, which
        // gives the back-and-forth order.
        if (RadioID == 2)
        {
            radioDirection = true;
        }
        else if (RadioID == 0)
        {
            radioDirection = false;
        }

        // The glide starts exactly from the current station, even if a previous glide ended
        // off-grid.
        radioSwitchValue = RadioID;
        if (!radioDirection)
        {
            RadioID++;

            while (radioSwitchValue < RadioID)
            {
                // After WaitForFixedUpdate, Time.deltaTime is the fixed step. With
                // TimeForTransitions = 1 and a step of 0.02, the glide takes about 50 steps.
                radioSwitchValue += Time.deltaTime / TimeForTransitions;
                yield return new WaitForFixedUpdate();
            }

            // Snaps away the overshoot from the last step, so the parameter ends exactly on the
            // station.
            radioSwitchValue = RadioID;
        }

        else
        {
            RadioID--;

            while (radioSwitchValue > RadioID)
            {
                radioSwitchValue -= Time.deltaTime / TimeForTransitions;
                yield return new WaitForFixedUpdate();
            }

            radioSwitchValue = RadioID;
        }
        yield return null;
    }

    public void StopRadio()
    {
        actualEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    void OnDestroy()
    {
        StopRadio();
        actualEventInstance.release();
    }
}
