/*
 * Shows a window listing the skill level-up chances a gear gives. Setup finds the gear's skill
 * table and builds one row per entry from a template cell, or marks that there are no skills. The
 * Start coroutine waits for Setup. It then shows a confirm dialog in the no-skill case, or plays
 * the opening animation and waits for OK or Escape before the closing animation; both paths end by
 * setting isDone.
 */
using System;
using System.Collections;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIMonsterSkillPossibilityWindow01 : MonoBehaviour
    {
        private bool setup_ = false;
        private bool noSkill_ = false;
        public bool isDone { get; private set; }

        [SerializeField] GameObject _prefabCell;
        [SerializeField] GameObject _prefabCell2;
        [SerializeField] UIScrollView _scrollView;
        [SerializeField] SimUIScrollView _uiScrollView;
        [SerializeField] SimUIButton _buttonOK;
        [SerializeField] Animation _animation;

        SimUIMonsterSkillPossibility01[] skillPossibility_;
        [SerializeField] UILabel[] _labelNum;

        public void Setup(int gearId)
        {
            var gearBaseData = SimBaseDataUtil.GetGearBaseData(gearId);
            // When the gear base data is missing, setup_ is never set, so Start keeps waiting with
            // the window at zero scale.
            if (!SysDebug.VerifyNotNull(gearBaseData))
            {
                return;
            }
            var skillInfoData = SimParamManager.jsonGameBaseData.monsterSkillLvupGear.Find(p => p.id == gearBaseData.skillLvup);
            // A gear with no table, or an empty one, sets noSkill_, which makes Start show a
            // dialog instead of the list.
            if (skillInfoData == null)
            {
                setup_ = true;
                noSkill_ = true;
                return;
            }

            SimJsonMonsterSkillLvupGearInfo[] infos = skillInfoData.skillLvup;
            int count = infos.Length;
            if (count == 0)
            {
                setup_ = true;
                noSkill_ = true;
                return;
            }

            skillPossibility_ = new SimUIMonsterSkillPossibility01[count];
            Vector3 position = _prefabCell.transform.localPosition;
            // The row spacing is the y gap between the two template cells. With cells at y 0 and
            // -40, rows go at 0, -40, -80 and so on.
            float deltaY = _prefabCell2.transform.localPosition.y - _prefabCell.transform.localPosition.y;
            // Both templates are hidden; each clone is made active again after it is instantiated.
            _prefabCell.SetActive(false);
            _prefabCell2.SetActive(false);

            for (int i = 0; i < count; i++)
            {
                skillPossibility_[i] = _prefabCell.InstantiateAsChild(_scrollView.transform, position).GetComponent<SimUIMonsterSkillPossibility01>();
                skillPossibility_[i].gameObject.SetActive(true);
                skillPossibility_[i].Setup(infos[i]);
                position.y += deltaY;
            }

            // The scroll view is reset once after all rows exist, so it uses the full list.
            _uiScrollView.ResetPosition(true);

            for (int i = 0; i < _labelNum.Length; i++)
            {
                if (_labelNum[i] != null)
                {
                    // Each assigned number label shows its own index.
                    _labelNum[i].text = i.ToString();
                }
            }

            setup_ = true;
        }

        public IEnumerator Start()
        {
            transform.localScale = Vector3.zero;
            while (!setup_)
            {
                yield return null;
            }

            if (noSkill_)
            {
                // In the no-skill case the window is never scaled up; isDone is set once the
                // dialog finishes.
                SimSeqMessageDialog dialog = SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("breed_dialog_no_skill"), SysUIPanelId.Dialog);
                while (!dialog.request.isDone)
                {
                    yield return null;
                }
                isDone = true;
                yield break;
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
                _buttonOK.onPressOn = null;
            };
            Action addCallback = () =>
            {
                _buttonOK.onPressOn = (_) =>
                {
                    response = 1;
                    removeCallback();
                };
            };

            response = 0;
            addCallback();
            while (response == 0)
            {
                // Escape closes the window the same way the OK button does.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    response = 1;
                    removeCallback();
                }
                yield return null;
            }

            switch (response)
            {
                case 1:     // 決定
                    break;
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
