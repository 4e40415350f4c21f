// Stand-in for UnityEngine.AudioSource (Unity engine, not available here): no sound card, so it holds state; Play sets isPlaying.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }

        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { lastPlayed = c; }
        public void PlayOneShot(AudioClip c, float volumeScale) { lastPlayed = c; }
    }
}
