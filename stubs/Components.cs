// Stand-in for the Unity engine's components (UnityEngine and its UI, AI and Events parts): animation,
// audio, rendering, cameras, navigation, events and the UI widgets, holding the state the game sets
// so the host can show it. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => bools[name] = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
    }

    public class Camera : Behaviour { }

    public class Sprite : Object { }
}

namespace UnityEngine.AI
{
    /// <summary>Walks toward its destination at its speed each frame while enabled.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination.HasValue) transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    /// <summary>The ground is flat and walkable everywhere.</summary>
    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }

        public static int GetNavMeshLayerFromName(string layerName) => layerName == "Walkable" ? 0 : -1;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>The value stays between minValue and maxValue; the player drags it with SetValueWithoutNotify.</summary>
    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue;
        public float maxValue = 1f;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, minValue, maxValue);
        }

        public void SetValueWithoutNotify(float input) => value = input;
    }
}
