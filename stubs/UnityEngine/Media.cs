// Stand-in for the Unity engine (not available here): rendering, animation, audio and particles
// keep their state only; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Types that keep their settings only, with animation and audio tracking what is playing
    /// against Time.time.
    /// </summary>
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material m_Material;

        public Material material { get { return m_Material ?? (m_Material = new Material()); } }

        /// <summary>The world box of a unit cube placed by the object's transform.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    // Unity takes renderer bounds from the real mesh; here every renderer is a
                    // unit cube, so only the transform sets the box.
                    Vector3 p = transform.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] float m_Near = 0.3f;
        [SerializeField] float m_Far = 1000f;
        /// <summary>
        /// Fixed at 16:9 with no setter, while Unity's camera follows the screen aspect and lets
        /// scripts set it and the clip planes.
        /// </summary>
        [SerializeField] float m_Aspect = 16f / 9f;

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float nearClipPlane { get { return m_Near; } }
        public float farClipPlane { get { return m_Far; } }
        public float aspect { get { return m_Aspect; } }
    }

    public enum WrapMode { Once, Loop }

    public class AnimationClip : Object
    {
        /// <summary>Seconds the clip plays (set by whoever makes the clip).</summary>
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    /// <summary>A named clip plays for its length in game time; a looping clip plays until stopped.</summary>
    public class Animation : Behaviour
    {
        [SerializeField] AnimationClip m_Clip;
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        AnimationClip m_Playing;
        float m_StartTime;

        public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }

        /// <summary>Adds a clip under a name (Unity's API; the host uses it to wire clips).</summary>
        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            m_Clips.Add(clip);
        }

        bool Running(AnimationClip c)
        {
            return c != null && m_Playing == c && (c.wrapMode == WrapMode.Loop || Time.time - m_StartTime < c.length);
        }

        public bool isPlaying { get { return Running(m_Playing); } }

        public bool IsPlaying(string name) { return m_Playing != null && m_Playing.name == name && Running(m_Playing); }

        public bool Play()
        {
            if (m_Clip == null) return false;
            Begin(m_Clip);
            return true;
        }

        public bool Play(string name)
        {
            AnimationClip c = m_Clips.Find(x => x.name == name);
            if (c == null && m_Clip != null && m_Clip.name == name) c = m_Clip;
            if (c == null)
            {
                Debug.Log("Animation.Play: no clip called '" + name + "'");
                return false;
            }
            Begin(c);
            return true;
        }

        void Begin(AnimationClip c)
        {
            m_Playing = c;
            m_StartTime = Time.time;
        }

        public void Stop() { m_Playing = null; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Unity's AudioClip.length is read-only and comes from the sound data; here it is set by
        /// hand and defaults to one second.
        /// </summary>
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Mute;
        [SerializeField] bool m_Loop;
        AudioClip m_Playing;
        float m_Until;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }

        /// <summary>The clip that played last, looping or once (state only, no sound).</summary>
        public bool isPlaying { get { return m_Playing != null && (m_Loop || Time.time < m_Until); } }

        public void Play()
        {
            if (m_Clip == null) return;
            m_Playing = m_Clip;
            m_Until = Time.time + m_Clip.length;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            m_Playing = clip;
            m_Until = Time.time + clip.length;
        }

        public void Stop() { m_Playing = null; }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] float m_Rate = 10f;

        /// <summary>Nothing is simulated.</summary>
        public void Emit(int count) { }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public MinMaxCurve rate
            {
                get { return new MinMaxCurve(m_System.m_Rate); }
                set { m_System.m_Rate = value.constantMax; }
            }
        }

        public struct MinMaxCurve
        {
            public float constantMax;
            public MinMaxCurve(float constant) { constantMax = constant; }
        }
    }
}
