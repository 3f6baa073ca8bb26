// Stand-in for Unity's built-in components (Camera, Canvas, Animator, Animation, AudioSource, ParticleSystem,
// colliders) and assets (Sprite, AudioClip): plain holders of what the scripts set, with Play and Stop.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Camera : Behaviour
    {
        /// <summary>Screen x, y are world x, y.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public class Animator : Behaviour
    {
        public void SetInteger(string name, int value) { }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play() { isPlaying = true; return true; }

        public void Stop() { isPlaying = false; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>Stand-in record of the one-shot effects played, not Unity's API.</summary>
        public int oneShotsPlayed { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShotsPlayed++; }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
