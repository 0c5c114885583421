// Stand-in for the Unity engine (not Unity's code): camera, 2D physics, renderers, sound and
// particles. Screen pixels and world units are the same here, so the camera maps a point to
// itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.ActiveObjects())
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && camera != null)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x, position.y, transform.position.z + position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x * Screen.width, position.y * Screen.height, transform.position.z + position.z);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// An axis-aligned box around the object's position, scaled with it.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 point)
        {
            Vector3 center = transform.position;
            Vector3 scale = transform.lossyScale;
            return Math.Abs(point.x - center.x) <= Math.Abs(size.x * scale.x) / 2 && Math.Abs(point.y - center.y) <= Math.Abs(size.y * scale.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public enum ForceMode2D
    {
        Impulse,
    }

    /// <summary>
    /// A body of mass 1 that moves by its velocity each frame; an impulse is added to the velocity
    /// at the next step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        private Vector2 impulse;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            impulse = impulse + force;
        }

        internal void Step(float seconds)
        {
            velocity = velocity + impulse;
            impulse = Vector2.zero;
            transform.position = transform.position + (Vector3)(velocity * seconds);
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// With a zero direction this is a point test: the enabled box collider of an active object
        /// that holds the point, the topmost (last drawn) when several do.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box != null && box.enabled && box.Contains(origin))
                {
                    hit.collider = box;
                }
            }
            return hit;
        }

        internal static void Simulate(float seconds)
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    body.Step(seconds);
                }
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>
    /// Plays nothing aloud: it prints what it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip != null)
            {
                isPlaying = true;
                Debug.Log("[audio] " + name + " plays " + clip.name + (loop ? " (loop)" : string.Empty));
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null)
            {
                Debug.Log("[audio] " + name + " plays " + oneShot.name);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        internal override void OnAwake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }
    }
}
