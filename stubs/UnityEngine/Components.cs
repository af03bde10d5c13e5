// Stand-in for the Unity engine, which is not here: the components, assets and UI types that the game's
// scripts and the console host call, with only those members. Sounds print a line when they start or stop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool playOnAwake;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Say(clip, "starts");
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Say(clip, "stops");
            }
        }

        public void PlayOneShot(AudioClip oneShot) { Say(oneShot, "starts"); }

        // The DSP clock of a running game is past any small time, so the clip plays at once.
        public void PlayScheduled(double time) { Play(); }

        void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        void OnDisable() { Stop(); }

        void Say(AudioClip sound, string what)
        {
            if (!mute)
            {
                Console.WriteLine("sound " + what + ": " + (sound ? sound.name : "none"));
            }
        }
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePosition = 14,
        FreezeRotation = 112
    }

    // The engine moves it by velocity times Time.deltaTime at the end of each frame.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force / mass; }
    }

    public class Collider : Component { }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Collider collider { get; set; }

        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class Animator : Behaviour { }

    public class Animation : Behaviour { }

    // Nothing is drawn, so a particle system's play has nothing to show.
    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // The listeners that the scene wires.
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) { listeners.Add(call); }

            public void Invoke() { listeners.ForEach(call => call()); }
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        public float value;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
