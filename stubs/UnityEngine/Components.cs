// Stand-in for the Unity engine (not Unity itself): the built-in components that the scripts use.
// Nothing is rendered; what would show is kept in fields, and sounds and animations are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // orthographic, on a 1920x1080 screen
    public class Camera : Behaviour
    {
        public const float width = 1920, height = 1080;
        public float orthographicSize = 5;
        /// <summary>
        /// In this stub any camera found counts as main; Unity takes the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 center = transform.position;
            return new Vector3(center.x + (screen.x / width * 2 - 1) * orthographicSize * width / height,
                center.y + (screen.y / height * 2 - 1) * orthographicSize, center.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 center = transform.position;
            return new Vector3(((world.x - center.x) / (orthographicSize * width / height) + 1) / 2 * width,
                ((world.y - center.y) / orthographicSize + 1) / 2 * height, world.z - center.z);
        }
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// The pivot is ignored in this stub, while Unity keeps it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        /// <summary>
        /// The property name is ignored, so one color stands for every property, unlike Unity's
        /// material, which keeps a color per property.
        /// </summary>
        public Color GetColor(string property) => color;
        public void SetColor(string property, Color value) => color = value;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Rigidbody2D : Component
    {
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        // half its size in the world: x and y, or the radius twice
        internal abstract Vector2 Extents();
        internal Vector2 WorldScale => new Vector2(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Extents()
        {
            float r = radius * Math.Max(WorldScale.x, WorldScale.y);
            return new Vector2(r, r);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extents() => new Vector2(size.x * WorldScale.x / 2, size.y * WorldScale.y / 2);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object value) ? (int)value : 0;
        public override string ToString() => string.Join(", ", parameters.Select(p => p.Key + " = " + p.Value));

        void Set(string name, object value)
        {
            if (parameters.TryGetValue(name, out object old) && old.Equals(value)) return;
            parameters[name] = value;
            Host.Print("Animator: " + gameObject.name + " " + name + " = " + value);
        }
    }

    public class Animation : Behaviour
    {
        public string playing;
        /// <summary>
        /// Always returns true here; Unity returns false for a clip that the component does not
        /// have.
        /// </summary>
        public bool Play(string clip)
        {
            playing = clip;
            Host.Print("Animation: " + gameObject.name + " plays " + clip);
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play()
        {
            isPlaying = true;
            Host.Print("Particles: " + gameObject.name + " play");
        }
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void Play() => Host.Print("Sound: " + clip.name + (loop ? " (loop)" : ""));
    }
}
