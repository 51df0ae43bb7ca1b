// Stand-in for Unity's UI, Events, SceneManagement, Video and Playables modules.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value;

        // What the screen shows: each change prints.
        public string text
        {
            get => value;
            set
            {
                if (value != this.value)
                    Debug.Log(gameObject.name + ": " + value);
                this.value = value;
            }
        }
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public class AsyncOperation
    {
        public float progress;
    }

    // Scenes are registered by name with the code that builds them; a load happens at the end of the frame.
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        static string active, pending;
        static AsyncOperation operation;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string name)
        {
            pending = name;
            operation = null;
        }

        /// <summary>
        /// The operation carries only progress, so the load always goes ahead after its frame at
        /// 0.9; in Unity, allowSceneActivation can hold it back.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            pending = name;
            return operation = new AsyncOperation();
        }

        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            Engine.Clear();
            active = name;
            Engine.building = true;
            build();
            Engine.building = false;
            Engine.WakeAll();
            Debug.Log("Scene " + name + " loaded");
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        // An asynchronous load first reports its progress for a frame.
        internal static void EndFrame()
        {
            if (operation != null && operation.progress < 0.9f)
                operation.progress = 0.9f;
            else if (pending != null)
            {
                string name = pending;
                pending = null;
                operation = null;
                Load(name);
            }
        }

        internal static void Reset()
        {
            pending = active = null;
            operation = null;
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public float length;
        public bool isPlaying;
        float time;

        // Plays on awake for the clip's length.
        void Awake() => isPlaying = true;

        void Update()
        {
            time += Time.deltaTime;
            isPlaying = time < length;
        }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        public bool playing;

        // Plays on awake, as the inspector sets it by default.
        void Awake() => playing = true;
        public void Play() => playing = true;
        public void Pause() => playing = false;
    }
}
