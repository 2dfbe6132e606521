// Stand-in for the Unity engine: the plain components the code keeps and sets (renderers,
// particles, audio, colliders, rigidbody, light) and the component shortcuts. They hold the
// values set on them; nothing is drawn, simulated or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component
    {
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }
    }

    public partial class GameObject
    {
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool useLightProbes;
        private Material[] m_Materials = new Material[] { new Material((Shader)null) };
        private MaterialPropertyBlock m_Block;

        public Material material
        {
            // Reading material gives the stored object itself, where Unity makes and gives this
            // renderer its own copy of the material on first read.
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material[] materials
        {
            get { return m_Materials; }
            set { m_Materials = value ?? new Material[0]; }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            m_Block = properties;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public bool updateWhenOffscreen;
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    /// <summary>
    /// A particle system: playing from Play until Stop or Pause, a non-looping one until its
    /// duration has passed on game time.
    /// </summary>
    public class ParticleSystem : Component
    {
        private bool m_Playing;
        private float m_Started;
        public bool loop = true;
        /// <summary>
        /// playOnAwake is only stored: a new system here is not playing until Play is called, where
        /// Unity starts it as it wakes.
        /// </summary>
        public bool playOnAwake = true;
        public float duration = 5f;
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float gravityModifier;
        public float emissionRate = 10f;

        public bool isPlaying
        {
            get { return m_Playing && (loop || Time.time - m_Started < duration); }
        }

        public void Play()
        {
            // Plays only this system; Unity's Play() with no argument plays the children too.
            Play(false);
        }

        /// <summary>With withChildren, the particle systems below this one play too.</summary>
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Family(withChildren))
            {
                if (!ps.isPlaying)
                {
                    ps.m_Started = Time.time;
                }
                ps.m_Playing = true;
            }
        }

        public void Stop()
        {
            // Stops only this system; Unity's Stop() with no argument stops the children too.
            m_Playing = false;
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Family(withChildren))
            {
                ps.m_Playing = false;
            }
        }

        private ParticleSystem[] Family(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
        }

        /// <summary>
        /// Pausing here is the same as stopping, so a later Play restarts the duration from the
        /// current time instead of resuming as Unity does, and the children are left alone.
        /// </summary>
        public void Pause()
        {
            m_Playing = false;
        }

        public void Clear()
        {
        }

        public void Clear(bool withChildren)
        {
        }
    }

    public class AudioClip : Object
    {
        public float length
        {
            // Always zero here, unlike a real clip, so a source playing a clip that is not looping
            // never counts as playing.
            get { return 0f; }
        }

        public bool isReadyToPlay
        {
            get { return true; }
        }
    }

    /// <summary>Plays for the clip's length (for ever when looping); no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        private float m_Start = -1f;

        public float time
        {
            get { return m_Start < 0f ? 0f : Time.time - m_Start; }
            set { m_Start = Time.time - value; }
        }

        public bool isPlaying
        {
            get { return m_Start >= 0f && clip != null && (loop || Time.time - m_Start < clip.length); }
        }

        public void Play()
        {
            m_Start = Time.time;
        }

        public void Stop()
        {
            m_Start = -1f;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        /// <summary>
        /// No force is applied and velocity stays as set, unlike Unity, which changes it on the
        /// next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
        }
    }

    public enum LightRenderMode
    {
        ForcePixel = 1
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Directional;
        public Color color = Color.white;
        public float intensity = 1f;
        public LightRenderMode renderMode;
        public int cullingMask = -1;
    }

    public static class Physics
    {
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
        }

        /// <summary>No colliders are simulated, so a line never hits anything.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }
    }
}
