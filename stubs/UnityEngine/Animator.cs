// Stand-in for UnityEngine.Animator: no animation runs, and every state lasts 1 second.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { }

        public void Play(string stateName, int layer, float normalizedTime) { }

        /// <summary>
        /// Always 1 second; Unity gives the state's real length.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { length = 1 }; }
    }
}
