// Stand-in for Unity's camera, audio, animation and art types (Unity can't be had here): a perspective Camera,
// AudioSource playing clips in real (unscaled) time, an Animator whose states fire the animation events the host
// registers, Renderer/Material, and blank placeholder art (Texture2D, Sprite, AssetBundle).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main =>
            (Camera)Engine.Find(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && c.tag == "MainCamera");

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            return new Vector3(0.5f + local.x / (local.z * half * aspect) / 2, 0.5f + local.y / (local.z * half) / 2, local.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        [NonSerialized] bool playing, oneShot;
        [NonSerialized] public float time;
        public bool isPlaying => playing;

        public void Play() { if (!playing && time >= (clip?.length ?? 0)) time = 0; playing = clip != null; }
        public void Pause() => playing = false;
        public void Stop() { playing = false; time = 0; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.oneShot = true;
            source.Play();
        }

        internal override void Tick()
        {
            if (!playing) { if (oneShot) Destroy(gameObject); return; }
            time += Time.unscaledDeltaTime;
            if (time < clip.length) return;
            if (loop) time -= clip.length; else Stop();
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Host: the state played when the animator is enabled, and the events each state fires.</summary>
        public string defaultState;
        public Dictionary<string, List<(float time, string function)>> events = new Dictionary<string, List<(float, string)>>();
        [NonSerialized] string state;
        [NonSerialized] float stateTime;
        [NonSerialized] int fired;

        /// <summary>Host: an animation event calling function on the animator's object at time into state.</summary>
        public void AddEvent(string state, float time, string function)
        {
            if (!events.TryGetValue(state, out var list)) events[state] = list = new List<(float, string)>();
            list.Add((time, function));
            list.Sort((a, b) => a.time.CompareTo(b.time));
        }

        /// <summary>A bool set true moves to the state of its name.</summary>
        public void SetBool(string name, bool value) { if (value && events.ContainsKey(name)) Play(name); }
        public void Play(string stateName) { state = stateName; stateTime = 0; fired = 0; }
        internal override void EngineEnable() { if (defaultState != null) Play(defaultState); }

        internal override void Tick()
        {
            if (state == null || !events.TryGetValue(state, out var list)) return;
            stateTime += Time.deltaTime;
            while (fired < list.Count && list[fired].time <= stateTime)
            {
                string function = list[fired++].function;
                foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Send(b, function);
            }
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height) { } }
    public sealed class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] bool own;
        /// <summary>Like Unity, the first use gives this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (!own) { shared = shared == null ? new Material() : new Material(shared); own = true; }
                return shared;
            }
            set { shared = value; own = true; }
        }
    }

    /// <summary>Missing art is a blank placeholder: a bundle gives an empty asset of any name asked for.</summary>
    public sealed class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path) => new AssetBundle { name = path };
        public T LoadAsset<T>(string name) where T : Object
        {
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
