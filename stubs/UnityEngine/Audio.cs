// Stand-in for UnityEngine.AudioSource: there is no sound device here, so a source only keeps
// what it was last asked to play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        internal AudioClip lastPlayed;

        public void Play() { lastPlayed = clip; }

        public void PlayOneShot(AudioClip oneShot) { lastPlayed = oneShot; }
    }
}
