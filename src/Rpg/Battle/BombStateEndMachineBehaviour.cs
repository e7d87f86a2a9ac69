/*
 * On leaving the attached animator state, clears the isPlay bool and resets the step integer to
 * zero.
 */
using UnityEngine;

namespace Rpg.Battle
{
    public class BombStateEndMachineBehaviour : StateMachineBehaviour
    {
        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetBool("isPlay", false);
            animator.SetInteger("step", 0);
        }
    }
}
