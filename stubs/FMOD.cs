// Stand-in for FMOD for Unity (FMODUnity, FMOD.Studio): each sound prints a line instead of playing.
using System;
using System.Collections.Generic;
using UnityEngine;
using FMOD.Studio;

namespace FMODUnity
{
    public class EventRefAttribute : Attribute
    {
    }

    public static class RuntimeManager
    {
        public static void PlayOneShot(string path) => Debug.Log("Sound " + path);
        public static void PlayOneShot(string path, Vector3 position) => Debug.Log("Sound " + path + " at " + position);
        public static EventInstance CreateInstance(string path) => new EventInstance { path = path };
        public static Bus GetBus(string path) => new Bus { path = path };
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public class EventInstance
    {
        public static List<EventInstance> playing = new List<EventInstance>();
        public string path;
        public Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void start()
        {
            playing.Add(this);
            Debug.Log("Sound " + path + " started");
        }

        /// <summary>
        /// The mode is ignored: ALLOWFADEOUT stops at once here, where FMOD lets the event fade
        /// out.
        /// </summary>
        public void stop(STOP_MODE mode)
        {
            if (playing.Remove(this))
                Debug.Log("Sound " + path + " stopped");
        }

        public void release() => Debug.Log("Sound " + path + " released");

        public void setParameterValue(string name, float value) => parameters[name] = value;
    }

    public struct Bus
    {
        public string path;

        public void stopAllEvents(STOP_MODE mode)
        {
            Debug.Log("Bus " + path + " stops all events");
            foreach (var instance in EventInstance.playing.ToArray())
                instance.stop(mode);
        }
    }
}
