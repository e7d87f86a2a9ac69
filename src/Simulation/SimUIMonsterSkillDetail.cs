/*
 * Shows a skill detail window. Setup looks up the skill's base data and the entry for its level,
 * fills the text and skill display, and marks the window ready. The Start coroutine keeps the
 * window at zero scale until then, plays the opening animation, waits for the OK button, plays the
 * animation in reverse and sets isDone for callers to poll.
 */
using System;
using System.Collections;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIMonsterSkillDetail : MonoBehaviour
    {
        private bool setup_ = false;
        public bool isDone { get; private set; }

        [SerializeField] SimUIMonsterSkillSet _skillSet;
        [SerializeField] SimUIButton _buttonOK;
        [SerializeField] UILabel _labelDetail;
        [SerializeField] Animation _animation;

        public void Setup(SimJsonMonsterSkillData skillData)
        {
            var baseData = SimBaseDataUtil.GetMonsterSkillBaseData(skillData.id);
            // When the base data or level entry is missing, setup_ stays false and Start keeps the
            // window hidden without ever setting isDone.
            if (!SysDebug.VerifyNotNull(baseData))
            {
                return;
            }
            var skillLevelData = baseData.data.Find(p => p.level == skillData.level);
            if (!SysDebug.VerifyNotNull(skillLevelData))
            {
                return;
            }

            _labelDetail.text = skillLevelData.detail;
            _skillSet.Setup(skillData);

            setup_ = true;
        }

        public IEnumerator Start()
        {
            transform.localScale = Vector3.zero;
            while (!setup_)
            {
                yield return null;
            }
            transform.localScale = Vector3.one;

            ActiveAnimation animation = ActiveAnimation.Play(_animation, "common_window_01", AnimationOrTween.Direction.Forward);
            while (animation.isPlaying)
            {
                yield return null;
            }

            int response = 0;

            Action removeCallback = () =>
            {
                // Clearing the handler after the first press stops later presses from running it
                // again.
                _buttonOK.onPressOn = null;
            };
            Action addCallback = () =>
            {
                _buttonOK.onPressOn += (_) =>
                {
                    response = 1;
                    removeCallback();
                };
            };

            response = 0;
            addCallback();
            while (response == 0)
            {
                yield return null;
            }

            animation = ActiveAnimation.Play(_animation, "common_window_01", AnimationOrTween.Direction.Reverse);
            while (animation.isPlaying)
            {
                yield return null;
            }

            isDone = true;
        }
    }
}
