/*
 * On the credits screen, plays the EndSong FMOD event every 2 seconds. After TimeToWait seconds it
 * stops that loop, stops all events on the master bus with fade-out, and loads MenuScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;

public class CreditsManager : MonoBehaviour
{
    public float TimeToWait = 10;

    public string MenuScene;

    [EventRef]
    public string EndSong;

    Coroutine BurpCoroutine;

    void Start()
    {
        // WaitForSeconds runs on scaled time, so both coroutines need a nonzero timeScale to
        // advance.
        Time.timeScale = 1;
        StartCoroutine(WaitToChangeTheScene());
        // The handle is kept so WaitToChangeTheScene can stop this endless loop.
        BurpCoroutine = StartCoroutine(BurpMachine());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator BurpMachine()
    {
        while (true)
        {
            RuntimeManager.PlayOneShot(EndSong);
            yield return new WaitForSeconds(2);
        }
    }

    IEnumerator WaitToChangeTheScene()
    {
        yield return new WaitForSeconds(TimeToWait);
        StopCoroutine(BurpCoroutine);
        RuntimeManager.GetBus("Bus:/").stopAllEvents(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        SceneManager.LoadScene(MenuScene);
        yield return null;
    }
}
