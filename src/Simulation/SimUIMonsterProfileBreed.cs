/*
 * Drives the monster profile screen. Setup hands the breed data to each sub-panel, fills the name
 * field and loads the model, then reopens the current tab. Tab changes hide every profile page,
 * show the chosen one and set the tab buttons. Each frame, Update turns the model: after the model
 * has been idle for a while it rotates on its own, and while a press that began on _flip is held
 * it follows the finger. A facility item is instead held at a fixed angle.
 */
using System;
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
    public class SimUIMonsterProfileBreed : MonoBehaviour
    {
        /// <summary>
        /// Auto-rotation speed in degrees per second, idle seconds before auto-rotation starts, and
        /// the degrees a drag across the full clip width turns the model.
        /// </summary>
        [SerializeField] private float _autoRotateSpeed = 15f;
        [SerializeField] private float _autoRotateTime = 1f;
        [SerializeField] private float _fingerRotateBias = 480f;

        [SerializeField] SimUIEquipTabIcon[] _tabButton;
        [Serializable] public class TabLabel
        {
            public UILabel normal;
            public UILabel cursor;
        }
        [SerializeField] TabLabel[] _tabTitle;
        [SerializeField] GameObject[] _goProfile;
        [SerializeField] SimUIProfileBreedAbility _uiBreedAbility;
        [SerializeField] SimUIProfileBreedRecord _uiBreedRecord;  
        [SerializeField] SimUIProfileBreedInfo _uiBreedInfo;
        [SerializeField] SimUIProfileBreedSkill _uiBreedSkill;
        [SerializeField] SimUIProfileBreedRecord _uiBreedPvPRecord;
        [SerializeField] SimUIButton _buttonBreed;
        [SerializeField] SimUIButton _buttonSkillSet;
        public SimUIButton buttonBreed { get { return _buttonBreed; } }
        [SerializeField] SimUIButton _buttonList;
        public SimUIButton buttonList { get { return _buttonList; } }
        [SerializeField] SimUIButton _buttonTest;
        [SerializeField] SimUIMonsterModel _monsterModel;
        [SerializeField]UIEventListener _flip;
        [SerializeField] UIInput _inputMonsterName;
        [SerializeField] GameObject _objectMonsterName;

        /// <summary>
        /// Rotation state shared by InitRotation, Update and OnPressFlip: current angle,
        /// auto-rotation sign (+1 or -1) and idle time.
        /// </summary>
        private float degree_;
        private float rotateDirection_;
        private float stopCounter_;

        private bool isFlip_ = false;
        private int monsterId_;
        public int monsterId { get { return monsterId_; } }

        private int tabType_;

        public SimUIButton buttonSkillSet { get { return _buttonSkillSet; } }
        public SimUIButton buttonTest { get { return _buttonTest; } }
        public SimUIEquipTabIcon[] buttonTab { get { return _tabButton; } }
        public SimUIMonsterModel monsterModel { get { return _monsterModel; } }
        public SimUIMonsterSkillSet[] skillSets { get { return _uiBreedSkill.skillSets; } }
        public GameObject objectMonsterName { get { return _objectMonsterName; } }
        public UIInput inputMonsterName { get { return _inputMonsterName; } }

        [SerializeField] SimUIButton[] _buttonExplore;
        public SimUIButton[] buttonExplore { get { return _buttonExplore; } }

        /// <summary>
        /// Resets the angle and idle counter and picks a random spin direction, so auto-rotation
        /// waits _autoRotateTime seconds before it starts.
        /// </summary>
        public void InitRotation()
        {
            degree_ = -128;
            rotateDirection_ = UnityEngine.Random.value > 0.5f ? 1f : -1f;
            stopCounter_ = 0f;
        }

        public void Start()
        {
            if (_inputMonsterName != null)
            {
                SimTextUtil.AddJustFitCallback(_inputMonsterName);
            }

            InitRotation();
            // A press sets isFlip_; there is no release handler, because Update clears the flag
            // once no touches remain.
            _flip.onPress += OnPressFlip;
        }

        public void SetupSkill(SimJsonBreedMonsterData breedData)
        {
            _uiBreedSkill.Setup(breedData);
        }

        public void Setup(SimJsonBreedMonsterData breedData)
        {
            _uiBreedAbility.Setup(breedData);
            _uiBreedRecord.Setup(breedData);
            _uiBreedInfo.Setup(breedData);
            _uiBreedSkill.Setup(breedData);
            _uiBreedPvPRecord.SetupPvp(breedData);
            _inputMonsterName.value = breedData.name;
            monsterModel.SetupBook(SimBaseDataUtil.GetBaseData(breedData).monsterId);
            // Reopens the tab stored from the last change, so the chosen tab stays the same when
            // another monster is shown.
            ChnageTab(tabType_);
            monsterId_ = breedData.id;
        }

        /// <summary>
        /// All tab buttons are set back to Active and numbered by index before the chosen one is
        /// set to Select; indexes 0–4 are handled.
        /// </summary>
        private void SetupTab(int tabType)
        {
            tabType_ = tabType;

            for (int i = 0; i < _tabButton.Length; i++)
            {
                _tabButton[i].Setup(SimEquipTabType.Active);
                _tabButton[i].button.buttonNo = i;
            }

            switch (tabType)
            {
                case 0:
                    _tabButton[0].Setup(SimEquipTabType.Select);
                    break;
                case 1:
                    _tabButton[1].Setup(SimEquipTabType.Select);
                    break;
                case 2:
                    _tabButton[2].Setup(SimEquipTabType.Select);
                    break;
                case 3:
                    _tabButton[3].Setup(SimEquipTabType.Select);
                    break;
                case 4:
                    _tabButton[4].Setup(SimEquipTabType.Select);
                    break;
            }
        }

        /// <summary>
        /// Name i goes to both labels of tab title i; the loop stops at the first null title entry.
        /// </summary>
        public void SetupTitle(params string[] name)
        {
            for (int i = 0; i < name.Length; i++)
            {
                if (_tabTitle[i] == null)
                {
                    break;
                }
                _tabTitle[i].normal.text = name[i];
                _tabTitle[i].cursor.text = name[i];
            }
        }

        /// <summary>
        /// Every profile page is hidden and only _goProfile[type] is shown, so type must be a valid
        /// index into that array.
        /// </summary>
        public void ChnageTab(int type)
        {
            for (int i = 0; i < _goProfile.Length; i++)
            {
                _goProfile[i].SetActive(false);
            }

            switch (type)
            {
                case 0:
                    _tabButton[0].Setup(SimEquipTabType.Select);
                    break;
                case 1:
                    _tabButton[1].Setup(SimEquipTabType.Select);
                    break;
                case 2:
                    _tabButton[2].Setup(SimEquipTabType.Select);
                    break;
                case 3:
                    _tabButton[3].Setup(SimEquipTabType.Select);
                    break;
                case 4:
                    _tabButton[4].Setup(SimEquipTabType.Select);
                    break;
            }
          
            _goProfile[type].SetActive(true);
            // SetupTab stores the type, which Setup later reuses.
            SetupTab(type);

        }
        public void Update()
        {
            // Ending every touch is the only way a drag ends.
            if (SimTouch.touchCount == 0)
            {
                isFlip_ = false;
            }

            // For a facility item the angle is held at -90 and returns before the rotation state
            // is touched.
            if (_monsterModel != null && _monsterModel.gameObject.activeInHierarchy && SimItemUtil.GetItemKind(_monsterModel.monsterId) == SimItemKindType.FACILITY)
            {
                // 施設は他の挙動と競合するため、固定する
                _monsterModel.transform.SetLocalEulerAngleY(-90f);
                return;
            }
            if (!isFlip_)
            {
                // The idle time grows only while no drag is active; auto-rotation starts once it
                // reaches _autoRotateTime.
                stopCounter_ += Time.deltaTime;
                if (stopCounter_ >= _autoRotateTime)
                {
                    degree_ += _autoRotateSpeed * Time.deltaTime * rotateDirection_;
                }
            }	
            else
            {
                stopCounter_ = 0f;
                // A drag to the right of a quarter of SysCameraClip.Width changes the angle by
                // -0.25 × 480 = -120 degrees with the default bias.
                degree_ += (-SimTouch.touchDistance.x / SysCameraClip.Width) * _fingerRotateBias;
                // The sign is set opposite to the drag's x, matching the sign of the angle change,
                // so auto-rotation later carries on in the direction of the last drag.
                rotateDirection_ = SimTouch.touchDistance.x > 0 ? -1f : 1f;
            }
            _monsterModel.transform.SetLocalEulerAngleY(degree_);
        }
        public void OnPressFlip(GameObject go ,bool isPress)
        {
            if (isPress)
            {
                isFlip_ = true;
            }
        }

        /// <summary>
        /// Hiding the _flip object stops presses on it from reaching OnPressFlip, so only
        /// auto-rotation moves the model.
        /// </summary>
        public void ChangeFlip(bool isNormal = true)
        {
            _flip.gameObject.SetActive(isNormal);
        }
    }
}
