// Stand-in for UnityEngine.Animator: no animation runs. Play records the state it is asked for,
// and every state lasts `length` seconds, 1 unless Host sets it for the object.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        [SerializeField] internal float length = 1;
        [SerializeField] internal string state;

        public void Play(string stateName) { state = stateName; }

        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { length = length }; }
    }
}
