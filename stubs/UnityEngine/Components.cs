// Stand-in for the Unity engine's built-in components (see Engine.cs): state only, nothing is
// simulated, drawn or heard.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class Material { }

    public class Texture { }

    public class MeshRenderer : Component
    {
        Material[] slots = new Material[0];

        /// <summary>Reading gives a copy; assigning replaces the slots.</summary>
        public Material[] materials
        {
            get => (Material[])slots.Clone();
            set => slots = (Material[])value.Clone();
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        /// <summary>
        /// Play here only sets isPlaying, which then stays true; in Unity it turns false once a
        /// clip that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
