// Stand-in for the Unity engine (Camera and the components that only hold state): written from the game's callers.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A plain perspective camera: fieldOfView degrees vertically over Screen.width x height.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        float Aspect => (float)Screen.width / Screen.height;
        float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        /// <summary>The enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main => Engine.objects.Where(g => !g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector3 p)
        {
            float x = (p.x / Screen.width * 2f - 1f) * TanHalf * Aspect, y = (p.y / Screen.height * 2f - 1f) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            if (Math.Abs(local.z) < 1e-6f) local.z = 1e-6f;
            return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1f) * 0.5f * Screen.width, (local.y / (local.z * TanHalf) + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader of that name in this stub, unlike Unity, where Shader.Find
        /// returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        [SerializeField] Texture m_MainTexture;
        [SerializeField] Shader m_Shader;
        public Material(Shader shader) { m_Shader = shader; }
        public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }
    }

    public class Texture : Object
    {
        [SerializeField] internal int m_Width = 1, m_Height = 1;
        public int width => m_Width;
        public int height => m_Height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
        /// <summary>A texture read from an image file: only its size (from a PNG header) is kept.</summary>
        internal static Texture2D FromFile(string path, string name)
        {
            var t = new Texture2D(1, 1) { name = name };
            var b = File.ReadAllBytes(path);
            if (b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                t.m_Width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                t.m_Height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
            }
            return t;
        }
    }

    public sealed class Sprite : Object
    {
        [SerializeField] Texture2D m_Texture;
        [SerializeField] Rect m_Rect;
        public Texture2D texture => m_Texture;
        public Rect rect => m_Rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { m_Texture = texture, m_Rect = rect, name = texture != null ? texture.name : "" };
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        internal bool wasVisible;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        /// <summary>No rendering: visible means enabled on an active object.</summary>
        public bool isVisible => m_Enabled && gameObject.activeInHierarchy;
        /// <summary>
        /// Returns the one stored material, creating one with no shader when none is set; Unity's
        /// renderer.material instead gives this renderer its own copy of the shared material on
        /// first access.
        /// </summary>
        public Material material { get => m_Material ??= new Material(null) { name = name }; set => m_Material = value; }
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= m_Positions.Length) Array.Resize(ref m_Positions, index + 1);
            m_Positions[index] = position;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Holds the state that Play names; GetCurrentAnimatorStateInfo answers with it.</summary>
    public class Animator : Behaviour
    {
        string state;
        public float speed { get; set; } = 1f;
        public void Play(string stateName) => state = stateName;
        /// <summary>
        /// The layer index is ignored: every layer answers with the state last passed to Play,
        /// whereas Unity reports each layer's own state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public sealed class AudioClip : Object
    {
        [SerializeField] float m_Length = 1f;
        public AudioClip(string name, float length) { this.name = name; m_Length = length; }
        public float length => m_Length;
    }

    /// <summary>No sound: isPlaying stays true until Stop or until the clip's length has played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        float startTime;
        bool playing;
        public bool isPlaying => playing && gameObject.activeInHierarchy && enabled
            && (loop || clip == null || (Time.time - startTime) * Math.Abs(pitch == 0 ? 1 : pitch) < clip.length);
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() => playing = false;
        /// <summary>
        /// Plays nothing in this stub, unlike Unity, which plays the clip once on this source.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        /// <summary>
        /// Does nothing here; Unity creates a temporary object at the position that plays the clip
        /// and is destroyed when it ends.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        void OnDisable() => playing = false;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing && gameObject.activeInHierarchy;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }
    public class BoxCollider : Collider { }

    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>Move only translates: no collision is detected.</summary>
    public class CharacterController : Collider
    {
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
    }

    /// <summary>Built by a caller that delivers a contact (the stand-in detects none).</summary>
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject != null ? gameObject.transform : null;
    }

    public class ControllerColliderHit
    {
        public ControllerColliderHit(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject != null ? gameObject.transform : null;
    }
}
