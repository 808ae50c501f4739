// Stands in for the Unity engine: plain built-in components (camera, audio, renderers, physics, particles, canvas group); nothing is drawn or played.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first live enabled camera.
        public static Camera main
        {
            // Tags are not checked in this stub; Unity's Camera.main gives only an enabled camera
            // tagged MainCamera.
            get
            {
                foreach (var root in Engine.Roots())
                    foreach (var cam in root.GetComponentsInChildren<Camera>())
                        if (cam.isActiveAndEnabled) return cam;
                return null;
            }
        }
        public RenderTexture targetTexture { get; set; }
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public void Render() { }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] float m_Volume = 1, m_Pitch = 1;
        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public float time { get; set; }
        // Nothing is heard: a clip ends as soon as it starts.
        public bool isPlaying => false;
        public void Play() { time = 0; }
        public void Stop() { }
    }

    public class Animator : Behaviour { }

    public class Renderer : Component
    {
        MaterialPropertyBlock block;
        [SerializeField] Material m_Material;
        /// <summary>
        /// The stored material is handed out as it is; Unity's Renderer.material gives a copy made
        /// for this renderer.
        /// </summary>
        public Material material { get => m_Material; set => m_Material = value; }
        /// <summary>
        /// The block is left as passed in this stub, so what SetPropertyBlock stored is not read
        /// back; Unity fills the block with the renderer's stored values.
        /// </summary>
        public void GetPropertyBlock(MaterialPropertyBlock properties) { }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = properties; }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        /// <summary>
        /// No force is applied in this stub; Unity pushes the body away from the explosion
        /// position.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    }
}
