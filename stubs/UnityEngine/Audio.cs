// Stand-in for UnityEngine.AudioSource: there is no sound device here, so nothing is played;
// a source keeps the clip set on it.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Plays nothing, unlike Unity.
        /// </summary>
        public void Play() { }

        public void PlayOneShot(AudioClip oneShot) { }
    }
}
