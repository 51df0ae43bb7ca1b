using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads LoadingLevelName once the video has started and then stopped.
/// </summary>
public class LoadAtVideoEnd : MonoBehaviour
{
    public VideoPlayer targetVideoPlayer;
    public string LoadingLevelName;

    bool playedOnce;
    bool doOnce;

    // Start is called before the first frame update
    void Start()
    {
        // Fades out every event on the master bus so earlier music does not play over the video.
        FMODUnity.RuntimeManager.GetBus("Bus:/").stopAllEvents(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    // Update is called once per frame
    void Update()
    {
      if(targetVideoPlayer.isPlaying)
        {
            playedOnce = true;
        }  
      
      // playedOnce ignores the frames before playback begins; doOnce keeps the load from running
      // twice.
      if(!targetVideoPlayer.isPlaying && playedOnce == true && doOnce == false)
        {
            SceneManager.LoadScene(LoadingLevelName);
            doOnce = true;
        }
    }
}
