// Stand-in for the DragonBones runtime (not DragonBones itself): an armature plays named animations,
// each one fixed length long, for the given times (0 loops), then stops and dispatches "complete".
// Nothing is drawn; each play is printed.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public enum AnimationFadeOutMode
    {
        None,
        SameLayer,
        SameGroup,
        SameLayerAndGroup,
        All
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public int sortingOrder;
        Armature _armature;
        Animation _animation;
        readonly List<(string type, ListenerDelegate<EventObject> listener)> listeners = new List<(string, ListenerDelegate<EventObject>)>();

        public Armature armature => _armature ??= new Armature { name = gameObject.name };
        public Animation animation => _animation ??= new Animation { owner = this };

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener) => listeners.Add((type, listener));

        void Update()
        {
            AnimationState state = animation.state;
            if (state == null || !animation.isPlaying) return;
            state.time += Time.deltaTime;
            if (state.playTimes > 0 && state.time >= state.playTimes * Animation.length)
            {
                animation.isPlaying = false;
                foreach (var (type, listener) in listeners.ToArray())
                {
                    if (type == EventObject.COMPLETE) listener(type, new EventObject { animationState = state, armature = armature });
                }
            }
        }
    }

    public class Armature
    {
        public string name;
        public bool disposed;
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        /// <summary>
        /// An unknown slot name creates a new slot in this stub; DragonBones returns null for it.
        /// </summary>
        public Slot GetSlot(string name) => slots.TryGetValue(name, out Slot slot) ? slot : slots[name] = new Slot();

        public void Dispose()
        {
            // Only sets a flag and prints; DragonBones also releases the armature.
            disposed = true;
            Host.Print("Armature: " + name + " disposed");
        }
    }

    public class Slot
    {
        public int displayIndex;
    }

    public class Animation
    {
        // the stand-in length of every animation, in seconds
        public const float length = 1;
        internal UnityArmatureComponent owner;
        public AnimationState state;
        public bool isPlaying;

        public AnimationState Play(string animationName, int playTimes = -1)
        {
            // In this stub, -1 plays once; in DragonBones, -1 uses the play times stored with the
            // animation.
            state = new AnimationState { name = animationName, playTimes = playTimes < 0 ? 1 : playTimes };
            isPlaying = true;
            Host.Print("Animation: " + owner.gameObject.name + " plays " + animationName + (state.playTimes == 0 ? " (loop)" : " x" + state.playTimes));
            return state;
        }

        /// <summary>
        /// The fade time, layer, group and fade-out mode are ignored here, while DragonBones fades
        /// and mixes by them.
        /// </summary>
        public AnimationState FadeIn(string animationName, float fadeInTime = -1, int playTimes = -1, int layer = 0, string group = null,
            AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup) => Play(animationName, playTimes);

        // null stops every animation
        public void Stop(string animationName)
        {
            if (animationName == null || animationName == state?.name) isPlaying = false;
        }
    }

    public class AnimationState
    {
        public string name;
        internal int playTimes;
        internal float time;
    }

    public class EventObject
    {
        public const string COMPLETE = "complete";
        public AnimationState animationState;
        public Armature armature;
    }
}
