/*
 * Drives the look of one quest map icon from quest data. Setup stores the base data, then applies
 * lock, new, event, treasure and cleared markers and the button numbers. UpdateIcon,
 * CloseForClearIcon, TweenAnimation and animationUnlock later act on the stored iconType, where 1
 * selects the plain lock and unlock animation and any other value the boss parts. Setup must run
 * before these members, since each of them reads the stored base data.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
    public class SimUIQuestIcon : MonoBehaviour
    {
        private SimJsonQuestBaseData questBaseData_;

        /// <summary>
        /// Starts empty so the loop in TweenAnimation has nothing to enable until Setup collects
        /// the boss head tweeners.
        /// </summary>
        private UITweener[] tweeners_ = new UITweener[0];

        [SerializeField]
        private UISprite _sprBase;
        [SerializeField]
        private UISprite _sprLock;
        [SerializeField]
        private UISprite[] _sprLockBosses;
        [SerializeField]
        private UISprite _sprNew;
        [SerializeField]
        private UISprite _sprEvent;
        [SerializeField]
        private UISprite _sprBoss;
        [SerializeField]
        private UISprite _sprBossHead;
        public SimUIButton button
        {
            get { return _button; }
        }
        [SerializeField]
        private SimUIButton _button;
        [SerializeField]
        private Animation _animationUnlock;
        [SerializeField]
        private Animation _animationUnlockBoss;
        [SerializeField]
        private GameObject _goTreasureBox;
        [SerializeField]
        private GameObject _goTreasureCP;
        [SerializeField]
        private GameObject _goTreasureSet;
        [SerializeField]
        private GameObject _goCleared;
        public SimUIButton buttonTreasure
        {
            get { return _buttonTreasure; }
        }
        [SerializeField]
        private SimUIButton _buttonTreasure;

        public Animation animationUnlock
        {
            get { return ((questBaseData_.iconType == 1) ? _animationUnlock : _animationUnlockBoss); }
        }

        /// <summary>
        /// Reactivates the boss head, which CloseForClearIcon leaves hidden, and turns on the
        /// tweeners that Setup disabled.
        /// </summary>
        public void TweenAnimation()
        {
            if (questBaseData_.iconType == 2)
            {
                // ボスアイコンのみ
                _sprBossHead.gameObject.SetActive(true);
                foreach (UITweener tween in tweeners_)
                {
                    tween.enabled = true;
                }
            }
        }

        public void Setup(SimJsonQuestSimpleData questData, SimJsonQuestBaseData questBaseData, bool isOpen, bool isNew)
        {
            // Stored first because UpdateIcon reads iconType from it.
            questBaseData_ = questBaseData;

            UpdateIcon(isOpen, isNew);

            _sprBase.spriteName = "spr_cell_" + SimIconUtil.GetAttributePostFix(questBaseData.property);
            _sprEvent.gameObject.SetActive(questData.isEvent);
            // The treasure button and box appear for any reward icon other than NONE; CP and SET
            // each also show their own marker.
            _buttonTreasure.isDisplay = (questData.rewardIcon != GameDef.QUEST_REWARD_ICON_NONE);
            _goTreasureBox.SetActive(questData.rewardIcon != GameDef.QUEST_REWARD_ICON_NONE);
            _goTreasureCP.SetActive(questData.rewardIcon == GameDef.QUEST_REWARD_ICON_CP);
            _goTreasureSet.SetActive(questData.rewardIcon == GameDef.QUEST_REWARD_ICON_SET);
            _goCleared.SetActive(questData.clear);

            // ボス用セットアップ
            if (questBaseData.iconType != 1)
            {
                // Disabled here so the boss head stays still until TweenAnimation enables them.
                tweeners_ = _sprBossHead.GetComponents<UITweener>();
                foreach (UITweener tween in tweeners_)
                {
                    tween.enabled = false;
                }
            }

            _button.buttonNo = questData.questId;
            _buttonTreasure.buttonNo = questData.questId;
        }

        /// <summary>
        /// Open icons show the base sprite, plus boss body and head when iconType is not 1; closed
        /// icons hide those and show the plain lock for iconType 1 or every boss lock otherwise.
        /// </summary>
        public void UpdateIcon(bool isOpen, bool isNew)
        {
            _sprLock.gameObject.SetActive(!isOpen && questBaseData_.iconType == 1);
            foreach(UISprite spr in _sprLockBosses)
            {
                spr.gameObject.SetActive(!isOpen && questBaseData_.iconType != 1);
            }

            _sprBase.gameObject.SetActive(isOpen);
            _sprBoss.gameObject.SetActive(isOpen && questBaseData_.iconType != 1);
            _sprBossHead.gameObject.SetActive(isOpen && questBaseData_.iconType != 1);
            _sprNew.gameObject.SetActive(isNew);
        }

        /// <summary>
        /// Shows the closed lock state with no new marker, but keeps the base sprite and, for types
        /// other than 1, the boss body visible; the boss head stays hidden.
        /// </summary>
        public void CloseForClearIcon()
        {
            UpdateIcon(false, false);
            _sprBase.gameObject.SetActive(true);
            _sprBoss.gameObject.SetActive(questBaseData_.iconType != 1);
        }
    }
}
