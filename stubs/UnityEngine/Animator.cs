// Stand-in for the engine's animator (UnityEngine.Animator, RuntimeAnimatorController,
// StateMachineBehaviour, AnimatorStateInfo): controllers as lists of timed states with behaviours.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal static void UpdateAll(float scaledDt, float unscaledDt) { }
    }
    public class StateMachineBehaviour : ScriptableObject { }
}
