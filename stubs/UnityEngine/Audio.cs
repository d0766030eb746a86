// Stand-in for the Unity engine (UnityEngine): audio clips and sources. A source plays nothing; it
// remembers its clip, its settings and whether it is playing or paused.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool playing, paused;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; paused = false; }
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (playing) { playing = false; paused = true; } }
        public void UnPause() { if (paused) { playing = true; paused = false; } }
    }
}
