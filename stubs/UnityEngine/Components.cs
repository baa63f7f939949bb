// A plain stand-in for the Unity engine: the built-in components that the scripts get.
// Nothing is drawn or heard; each keeps the state that the scripts set, for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Made on first use, so that a copy of a prefab does not share its prefab's parameters.
        Dictionary<string, object> parameters;

        public void SetBool(string name, bool value)
        {
            Set(name, value);
        }

        public void SetFloat(string name, float value)
        {
            Set(name, value);
        }

        public bool GetBool(string name)
        {
            return Get(name) is bool value && value;
        }

        public float GetFloat(string name)
        {
            return Get(name) is float value ? value : 0;
        }

        void Set(string name, object value)
        {
            if (parameters == null) parameters = new Dictionary<string, object>();
            parameters[name] = value;
        }

        object Get(string name)
        {
            object value = null;
            if (parameters != null) parameters.TryGetValue(name, out value);
            return value;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); }
        }
    }

    public class AudioClip : Object
    {
    }

    // The sound device's stand-in: whether it plays, and the last clip played.
    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public AudioClip lastClip;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastClip = clip;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            PlayOneShot(clip);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }
}
