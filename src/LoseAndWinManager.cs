/*
 * Ends the match once. Whichever of WinMethod or LoseMethod runs first stops the radio, plays the
 * matching FMOD event, detaches the main camera, hides the car, and loads CreditsScene after
 * WaitTime real seconds. Singleton is set on every enable, so the most recently enabled instance
 * is the one used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;

public class LoseAndWinManager : MonoBehaviour
{
    public static LoseAndWinManager Singleton;

    public string CreditsScene;
    public GameObject Car;
    public Transform MainCamera;

    [EventRef]
    public string FmodWinEvent;
    [EventRef]
    public string FmodLoseEvent;

    public float WaitTime = 6;

    bool doOnce;

    private void OnEnable()
    {
        Singleton = this;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void LoseMethod()
    {
        if (!doOnce)
        {
            RadioSelector.Singleton.StopRadio();
            RuntimeManager.PlayOneShot(FmodLoseEvent);
            print("LoseEvent");
            StartCoroutine(WaitForTheCredits(0));
            doOnce = true;
        }
    }

    public void WinMethod()
    {
        if (!doOnce)
        {
            RadioSelector.Singleton.StopRadio();
            RuntimeManager.PlayOneShot(FmodWinEvent);
            print("WinEvent");
            StartCoroutine(WaitForTheCredits(1));
            doOnce = true;
        }
    }

    IEnumerator WaitForTheCredits(int winOrLose)
    {
        // Unparenting keeps the camera's world pose, so disabling Car does not take the camera
        // with it if the camera sits under the car.
        MainCamera.SetParent(null, true);
        Car.SetActive(false);
        // This is a realtime wait, so the credits load even when timeScale is 0.
        yield return new WaitForSecondsRealtime(WaitTime);
        SceneManager.LoadScene(CreditsScene);
        yield return null;
    }
}
