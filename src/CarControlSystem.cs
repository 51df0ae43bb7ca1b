/*
 * Reads cross-platform input every physics step and drives the required CarController, adding the
 * shared problem offset to steering. Throttle is either the Vertical axis or fixed at 1. With
 * input delay on, each step starts a coroutine that replays that step's steer and throttle after
 * InputDelay seconds. Fire1 and Fire2 raise UnityEvents for the radio and the tablet, and the
 * radio event is blocked while GameManager reports the tablet busy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.Events;

[RequireComponent(typeof(CarController))]

public class CarControlSystem : MonoBehaviour
{
    public bool CanManageThrottle = false;
    public bool ActivateInputDelay = false;
    public float InputDelay = 2;
    private CarController m_Car;

    public float steer, throttle;
    private float oldSteer, oldThrottle;

    public UnityEvent ChangeRadioEvent;
    public UnityEvent OpenTablet;
    public UnityEvent CloseTablet;

    [HideInInspector]
    public float problem;

    void Awake()
    {
        m_Car = GetComponent<CarController>();
    }

    void FixedUpdate()
    {
        SteerAndThrottleSystem();
        RadioAndTabletInput();
    }

    void RadioAndTabletInput()
    {

        if (!GameManager.singleton.tabletBusy && CrossPlatformInputManager.GetButtonDown("Fire1"))
        {
            ChangeRadioEvent.Invoke();
        }
        if (CrossPlatformInputManager.GetButtonDown("Fire2"))
        {
            OpenTablet.Invoke();
            print("Tablet Opened");
        }
        // Releasing Fire2 closes the tablet, and this is not gated by tabletBusy.
        if (CrossPlatformInputManager.GetButtonUp("Fire2"))
            CloseTablet.Invoke();
    }

    void SteerAndThrottleSystem()
    {
        // Bitch writes problem, clamped to ±10 there, so steer can go beyond the ±1 axis range.
        steer = CrossPlatformInputManager.GetAxis("Horizontal") + problem;

        if (CanManageThrottle)
            throttle = CrossPlatformInputManager.GetAxis("Vertical");
        else
            throttle = 1;

        if (!ActivateInputDelay)
        {
            // Throttle is passed as both the accel and the footbrake argument, and the handbrake
            // stays at 0.
            m_Car.Move(steer, throttle, throttle, 0);

        }
        else
        {
            // One coroutine starts per FixedUpdate, so many can be pending at once; each applies
            // its own snapshot, keeping the input order but shifted by InputDelay.
            StartCoroutine(InputDelayedSystem(steer, throttle));
        }
        oldSteer = steer;
        oldThrottle = throttle;
    }

    IEnumerator InputDelayedSystem(float DelayedSteer, float DelayedThrottle)
    {
        yield return new WaitForSeconds(InputDelay);
        m_Car.Move(DelayedSteer, DelayedThrottle, DelayedThrottle, 0f);
        yield return null;
    }
}
