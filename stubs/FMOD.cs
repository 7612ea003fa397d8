// Stand-in for FMOD for Unity (FMODUnity and FMOD.Studio): only what the game's scripts call. It
// plays no audio: each time a sound starts or stops it prints one line through Debug.Log, with the
// event's path. It has no banks, parameters, 3D attributes or mixing.
using UnityEngine;

namespace FMODUnity
{
    /// <summary>
    /// Starts sounds by event path.
    /// </summary>
    public static class RuntimeManager
    {
        public static void PlayOneShot(string path)
        {
            Debug.Log("FMOD: play " + path);
        }

        public static void PlayOneShot(string path, Vector3 position)
        {
            Debug.Log("FMOD: play " + path + " at " + position);
        }

        public static FMOD.Studio.EventInstance CreateInstance(string path)
        {
            return new FMOD.Studio.EventInstance(path);
        }
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    /// <summary>
    /// One playing copy of an event.
    /// </summary>
    public struct EventInstance
    {
        private readonly string path;

        internal EventInstance(string path)
        {
            this.path = path;
        }

        public void start()
        {
            Debug.Log("FMOD: start " + path);
        }

        public void stop(STOP_MODE mode)
        {
            Debug.Log("FMOD: stop " + path);
        }

        public void release()
        {
        }
    }
}
