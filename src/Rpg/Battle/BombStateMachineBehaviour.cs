/*
 * On leaving the attached animator state, clears the isPlay bool and leaves the step integer
 * unchanged.
 */
using UnityEngine;
namespace Rpg.Battle
{
    public class BombStateMachineBehaviour : StateMachineBehaviour
    {
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetBool("isPlay", false);
        }
    }
}
