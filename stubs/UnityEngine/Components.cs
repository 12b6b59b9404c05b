// Stand-in for the Unity engine: the built-in components that the game uses, doing their work
// plainly: no rendering, no sound device, no physics.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Shows a sprite in the world.
    /// </summary>
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Keeps a record of what was started instead of playing it.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying
        {
            get;
            private set;
        }

        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>
    /// Keeps the state that each layer was last told to play.
    /// </summary>
    public class Animator : Component
    {
        readonly Dictionary<int, string> states = new Dictionary<int, string>();

        public void Play(string state, int layer)
        {
            states[layer] = state;
        }

        public string GetPlayedState(int layer)
        {
            return states.TryGetValue(layer, out string state) ? state : null;
        }
    }

    /// <summary>
    /// A shape in the world.
    /// </summary>
    public class Collider2D : Component
    {
    }

    /// <summary>
    /// A round shape of the given radius.
    /// </summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>
    /// An orthographic camera; main is the scene's first one.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1280;
        public int pixelHeight = 720;

        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            Vector3 center = transform.position;
            return new Vector3(center.x + (point.x * 2 - 1) * orthographicSize * aspect,
                center.y + (point.y * 2 - 1) * orthographicSize, point.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 point)
        {
            return new Vector3(point.x / pixelWidth, point.y / pixelHeight, point.z);
        }
    }
}
