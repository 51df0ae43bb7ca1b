/*
 * Loads the scene named by sceneToLoad when loadSelectedScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public string sceneToLoad;

    public void loadSelectedScene()
    {
        SceneManager.LoadScene(sceneToLoad);
    }
}
