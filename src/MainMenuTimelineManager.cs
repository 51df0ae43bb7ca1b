/*
 * Drives the main-menu timeline. WaitToPause pauses the director FirstAnimationTime seconds after
 * Start, holding the menu pose. LoadGame and ExitGame resume playback and, four seconds later,
 * load IntroSceneName or quit. exitDuringAnimation records that one of them was pressed. If that
 * happens before the pause point, the later pause is undone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

public class MainMenuTimelineManager : MonoBehaviour
{
    public PlayableDirector MainMenuPlayableDirector;

    public float FirstAnimationTime = 6.75f;

    public string IntroSceneName = "IntroScene";

    bool exitDuringAnimation;

    void Start()
    {
        StartCoroutine(WaitToPause());
    }

   
    void Update()
    {
        
    }
    public void ContinueAnimation()
    {
        // Resumes the director from wherever it was paused.
        MainMenuPlayableDirector.Play();
    }

    public void LoadGame()
    {
        StartCoroutine(LoadEnumerator());
    }

    public void ExitGame()
    {
        StartCoroutine(ExitEnumerator());
    }

    IEnumerator WaitToPause()
    {
        // Defaults to 6.75 seconds after Start.
        yield return new WaitForSeconds(FirstAnimationTime);

        MainMenuPlayableDirector.Pause();

        // If Play or Exit was pressed before the pause point, playback resumes so the pause does
        // not freeze the outro animation.
        if(exitDuringAnimation == true)
        {
            MainMenuPlayableDirector.Play();
        }
        yield return null;
    }

    IEnumerator LoadEnumerator()
    {
        MainMenuPlayableDirector.Play();
        // Set after Play so that a WaitToPause still pending sees it and replays instead of
        // freezing the outro.
        exitDuringAnimation = true;

        // A fixed four-second wait before the scene load, whatever FirstAnimationTime is.
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene(IntroSceneName);
        yield return null;
    }

    IEnumerator ExitEnumerator()
    {
        MainMenuPlayableDirector.Play();
        exitDuringAnimation = true;
        yield return new WaitForSeconds(4f);
        // Application.Quit has no effect inside the editor.
        Application.Quit ();
        yield return null;
    }
}
