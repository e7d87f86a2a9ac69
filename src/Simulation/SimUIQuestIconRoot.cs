/*
 * Holds one quest's place on the quest map and builds the matching icon under itself. SetupIcon
 * stores the quest data and state and, by the serialized icon type, instantiates either the normal
 * or the gacha icon prefab and takes its buttons and unlock animation; the friend icon is added
 * lazily by AddFriend. Later changes to isOpen or isNew are forwarded to whichever icon exists,
 * and the other members pass calls on only when that icon was built.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
    public class SimUIQuestIconRoot : MonoBehaviour
    {
        private SimUIQuestIcon icon_;
        private SimUIQuestIconGacha iconGacha_;
        private SimUIQuestIconFriend iconFriend_;

        private SimUIButton button_;
        private SimUIButton buttonTreasure_;
        private SimUIButton friendButton_;

        private SimJsonQuestSimpleData questData_;
        private SimJsonQuestBaseData questBaseData_;

        private bool isOpen_;
        private bool isNew_;

        private Animation animationUnlock_;

        [SerializeField]
        private int _questId;
        public int questId
        {
            get { return _questId; }
            set { _questId = value; }
        }

        [SerializeField]
        private SimQuestIconType _iconType = SimQuestIconType.Normal;

        public SimUIButton button
        {
            get { return button_; }
        }
        public SimUIButton buttonTreasure
        {
            get { return buttonTreasure_; }
        }
        public SimUIButton friendButton
        {
            get { return friendButton_; }
        }

        public SimJsonQuestSimpleData questData
        {
            get { return questData_; }
        }
        public SimJsonQuestBaseData questBaseData
        {
            get { return questBaseData_; }
        }
        public Animation animationUnlock
        {
            get { return animationUnlock_; }
        }

        public void TweenAnimation()
        {
            if(icon_ != null)
            {
                icon_.TweenAnimation();
            }
        }

        public void CloseForClearIcon()
        {
            if (icon_ != null)
            {
                icon_.CloseForClearIcon();
            }
        }

        /// <summary>
        /// Setting either flag refreshes the built icon; before SetupIcon it only stores the value.
        /// </summary>
        public bool isOpen
        {
            get { return isOpen_; }
            set
            {
                isOpen_ = value;
                updateIcon_();
            }
        }
        public bool isNew
        {
            get { return isNew_; }
            set
            {
                isNew_ = value;
                updateIcon_();
            }
        }
        public SimQuestIconType iconType
        {
            get { return _iconType; }
        }

        /// <summary>
        /// Touches only the normal or gacha icon; the friend icon keeps its own active state.
        /// </summary>
        public void Show()
        {
            if(icon_ != null)
            {
                icon_.gameObject.SetActive(true);
            }

            if(iconGacha_ != null)
            {
                iconGacha_.gameObject.SetActive(true);
            }
        }
        public void Hide()
        {
            if(icon_ != null)
            {
                icon_.gameObject.SetActive(false);
            }

            if(iconGacha_ != null)
            {
                iconGacha_.gameObject.SetActive(false);
            }
        }

        public GameObject goFog
        {
            get;
            set;
        }

        /// <summary>
        /// Inspector-editable values exposed read-only; these defaults apply unless the serialized
        /// object overrides them.
        /// </summary>
        [SerializeField]
        private Vector3 _potatoPosition = new Vector3(60f, -40f, -150f);
        public Vector3 potatoPosition
        {
            get { return _potatoPosition; }
        }
        [SerializeField]
        private Vector3 _potatoRotation = new Vector3(0f, 90f, 0f);
        public Vector3 potatoRotation
        {
            get { return _potatoRotation; }
        }
        [SerializeField]
        private Vector3 _potatoScale = new Vector3(8f, 8f, 8f);
        public Vector3 potatoScale
        {
            get { return _potatoScale; }
        }

        public void SetupIcon(SimJsonQuestSimpleData questData, SimJsonQuestBaseData questBaseData, bool isOpen, bool isNew)
        {
            questData_ = questData;
            questBaseData_ = questBaseData;
            // Set directly rather than through the properties, because the child's Setup below
            // receives the same values.
            isOpen_ = isOpen;
            isNew_ = isNew;

            switch(_iconType)
            {
                case SimQuestIconType.Normal:
                    var iconGo = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestIcon.prefab").InstantiateAsChild(transform);
                    icon_ = iconGo.GetComponent<SimUIQuestIcon>();
                    icon_.Setup(questData, questBaseData, isOpen, isNew);
                    animationUnlock_ = icon_.animationUnlock;
                    button_ = icon_.button;
                    buttonTreasure_ = icon_.buttonTreasure;
                    break;

                case SimQuestIconType.Gacha:
                    var iconGachaGo = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestIconGacha.prefab").InstantiateAsChild(transform);
                    iconGacha_ = iconGachaGo.GetComponent<SimUIQuestIconGacha>();
                    // A gacha icon counts as open only when the quest is open and cleared; open
                    // but uncleared shows the closed texture with the button disabled.
                    iconGacha_.Setup(questData, questBaseData, (isOpen && questData.clear), isNew);
                    animationUnlock_ = iconGacha_.animationUnlock;
                    button_ = iconGacha_.button;
                    // Gacha icons have no treasure button, so buttonTreasure returns null for
                    // them.
                    buttonTreasure_ = null;
                    break;

                default:
                    break;
            }
        }

        public void AddFriend(SimJsonWorldFriendData friendData)
        {
            // The friend icon is built on the first call only; later calls append to the same
            // list.
            if(iconFriend_ == null)
            {
                var iconFriendGo = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestIconFriend.prefab").InstantiateAsChild(transform);
                iconFriend_ = iconFriendGo.GetComponent<SimUIQuestIconFriend>();
                friendButton_ = iconFriend_.button;
            }

            iconFriend_.AddFriend(friendData);
        }

        private void updateIcon_()
        {
            // Uses the same open-and-cleared rule as SetupIcon so gacha icons stay consistent
            // after isOpen changes.
            if (iconGacha_ != null) { iconGacha_.UpdateIcon((isOpen && questData.clear), isNew); }
            if (icon_ != null) { icon_.UpdateIcon(isOpen, isNew); }
        }

        /// <summary>
        /// Draws a small white wire sphere at the root's position in the Scene view so the
        /// placement point is visible while editing.
        /// </summary>
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.white;
            Gizmos.DrawWireSphere(transform.position, 0.05f);
        }
    }
}
