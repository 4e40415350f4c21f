// Stand-in for UnityEngine.AudioSource (Unity engine, not available here): no sound card, so it holds state; Play sets isPlaying.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }

        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void PlayOneShot(AudioClip c) { lastPlayed = c; }
    }
}
