// Stand-in for the Unity engine's components and assets (animation, audio, cameras, effects,
// rendering, colliders) and its UI: each keeps the state that the scripts set, and draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public List<string> triggers = new List<string>();
        /// <summary>
        /// Only records the name; Unity's Animator sets the trigger parameter for its state
        /// machine, which clears it when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying;
        public List<AudioClip> oneShots = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    public class Camera : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class WindZone : Component
    {
        public float windMain = 1f;
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite overrideSprite;
        // Kept between 0 and 1, as the engine does.
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
