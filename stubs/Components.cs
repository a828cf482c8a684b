// Stand-in for the Unity engine: engine components that keep their state. Nothing is heard, drawn
// or animated; a Rigidbody2D moves by its velocity and a BoxCollider2D overlaps as a box.
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => isPlaying = true;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        // A box of size times scale around the object's position.
        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 gap = transform.position - other.transform.position;
            Vector3 scale = transform.localScale, otherScale = other.transform.localScale;
            return Mathf.Abs(gap.x) * 2f < size.x * scale.x + other.size.x * otherScale.x
                && Mathf.Abs(gap.y) * 2f < size.y * scale.y + other.size.y * otherScale.y;
        }
    }

    public class Animator : Behaviour
    {
        // There are no animations, so there are no animated values to rebind or apply.
        public void Rebind()
        {
        }

        public void Update(float deltaTime)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Clear()
        {
        }

        public void Play() => isPlaying = true;
    }

    /// <summary>
    /// An orthographic camera over a fixed screen of 800 by 600 pixels.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize / 300f;
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - 400f) * unitsPerPixel, center.y + (position.y - 300f) * unitsPerPixel, center.z + position.z);
        }
    }
}
