using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadMainSceneBehaviour : MonoBehaviour
{
    private AsyncOperation AsyncLoadScene;
    public string SceneToLoad = "FraScene";

    public Image LoadingBar;
    bool scriptInitialized;
    // Start is called before the first frame update
    void Start()
    {
        // OnDestroy unsubscribes when the loaded scene replaces this one.
        SceneManager.sceneLoaded += OnLoadCallback;
        StartCoroutine(LoadMainScene());
        scriptInitialized = true;
    }

    // Update is called once per frame
    void Update()
    {
        // AsyncOperation progress is 0.9 once loading is finished, so +0.25 fills the bar past 1,
        // where Image clamps it.
        LoadingBar.fillAmount = AsyncLoadScene.progress + 0.25f;
    }

    IEnumerator LoadMainScene()
    {
        AsyncLoadScene = SceneManager.LoadSceneAsync(SceneToLoad);
        yield return null;
    }

    void OnLoadCallback(Scene scene, LoadSceneMode sceneMode)
    {
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLoadCallback;
    }
}
