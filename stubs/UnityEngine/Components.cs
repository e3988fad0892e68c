// Stand-in for Unity's built-in components: sprites, camera, 2D physics, animation and audio.
// Plain: a renderer is visible inside the main camera's orthographic view, a collider is a circle,
// an Animator plays the clip whose condition its parameters meet and sends the clip's events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            floats.TryGetValue(name, out var value);
            return value;
        }
    }

    public class Renderer : Component
    {
        private Material instanceMaterial;

        // Each renderer gets its own material on first use.
        public Material material
        {
            get { return instanceMaterial ?? (instanceMaterial = new Material()); }
        }

        public bool isVisible
        {
            get
            {
                var camera = Camera.main;
                if (!camera || !gameObject.activeInHierarchy) return false;
                var offset = transform.position - camera.transform.position;
                return Mathf.Abs(offset.x) <= camera.orthographicSize * camera.aspect && Mathf.Abs(offset.y) <= camera.orthographicSize;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get { return Array.Find(FindObjectsOfType<Camera>(), c => c.tag == "MainCamera"); }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class Animator : Behaviour
    {
        // A clip plays while the bool parameter flag is set and, when floatName is given, that
        // parameter equals floatValue; it loops while its condition holds.
        [Serializable]
        public class State
        {
            public AnimationClip clip;
            public string flag;
            public string floatName;
            public float floatValue;
        }

        public List<State> states = new List<State>();

        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        private State current;
        private float time;

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value ? 1 : 0;
        }

        public float GetFloat(string name)
        {
            parameters.TryGetValue(name, out var value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        // Advances the playing clip by a frame and sends the events it passes to this object.
        internal void Step()
        {
            var next = states.Find(s => GetBool(s.flag) && (s.floatName == null || GetFloat(s.floatName) == s.floatValue));
            if (next != current) time = 0;
            current = next;
            if (current == null) return;
            var from = time;
            time += Time.deltaTime;
            foreach (var e in current.clip.events)
                if (e.time >= from && e.time < time) gameObject.SendMessage(e.functionName);
            if (time >= current.clip.length) time = 0;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[sound] " + clip.name);
        }
    }
}
