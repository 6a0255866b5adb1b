// Stand-in for UnityEngine's built-in components and assets: blank sprites and clips, renderers, audio, animator,
// camera and 2D physics without simulation (the host reports contacts).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        internal string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    /// <summary>
    /// Playing prints the clip's name, since no sound can be heard here.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null && !mute) Console.WriteLine("[sound] " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip shot, float volumeScale)
        {
            if (shot != null && !mute) Console.WriteLine("[sound] " + shot.name);
        }
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// A 720 x 1280 screen whose centre is the camera's position, 128 pixels a unit.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.All(false))
                    if (go.TryGetComponent(out Camera c)) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x - 360) / 128f, p.y + (screen.y - 640) / 128f, screen.z);
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public bool freezeRotation;
        public RigidbodyType2D bodyType;

        /// <summary>
        /// Nothing moves by itself here: the host reports the contacts a throw would make.
        /// </summary>
        public void AddForce(Vector2 f)
        {
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Bounds bounds
        {
            get
            {
                Bounds b = new Bounds();
                b.size = new Vector3(transform.localScale.x, transform.localScale.y, 0);
                return b;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    static class Placeholder
    {
        static readonly HashSet<Type> engine = new HashSet<Type>
        {
            typeof(SpriteRenderer), typeof(UI.Image), typeof(UI.Text), typeof(UI.Button), typeof(Animator),
            typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Canvas), typeof(AudioSource)
        };

        /// <summary>
        /// The components a scene file would hold, which a missing scene file leaves blank.
        /// </summary>
        internal static bool IsEngineComponent(Type t)
        {
            return engine.Contains(t);
        }
    }
}
