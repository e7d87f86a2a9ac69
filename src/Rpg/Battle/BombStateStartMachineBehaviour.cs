/*
 * On leaving the attached animator state, clears isPlay and advances the step integer by one, so 2
 * becomes 3.
 */
using UnityEngine;
namespace Rpg.Battle
{
    public class BombStateStartMachineBehaviour : StateMachineBehaviour
    {
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetBool("isPlay", false);
            animator.SetInteger("step", animator.GetInteger("step") + 1);
        }
    }
}
