/*
 * Plays the menu music once at the world origin on Start. PlayGameSound and QuitGameSound fire
 * their matching one-shot events at the origin too, so UI buttons can call them.
 */
using UnityEngine;
using FMODUnity;

public class MenuSoundsManager : MonoBehaviour
{
    [EventRef] public string PlaySoundEvent;
    [EventRef] public string QuitSoundEvent;
    [EventRef] public string MenuMusicSoundEvent;

    void Start()
    {
        RuntimeManager.PlayOneShot(MenuMusicSoundEvent, Vector3.zero);
    }

    void Update()
    {
        
    }

    public void PlayGameSound()
    {
        RuntimeManager.PlayOneShot(PlaySoundEvent, Vector3.zero);
    }

    public void QuitGameSound()
    {
        RuntimeManager.PlayOneShot(QuitSoundEvent, Vector3.zero);
    }

}
