/*
 * Shows a player's profile on a UI panel: experience to the next level and rank, the level bar and
 * number, the user name, the degree, the guild, the hunter rank, and a stamp that appears after a
 * short delay. Setup copies a profile record into the labels and child components, and resets the
 * stamp timer and overCharacter. Update then runs every frame. While the name input is not
 * focused, it restores the saved name when the input is empty and cuts the input to 8 characters.
 * It also shows the stamp once 0.3 seconds have built up. If degreeData is set before Setup, it is
 * used instead of the profile's own degree.
 */
namespace Simulation {
    using UnityEngine;
    using DRAROTEC;

    public class SimOptionProfileFront : MonoBehaviour {
        public int nextLvExp {
            set {
                if (_hunterLvNextExp != null) {
                    // The value is shown with an "exp" suffix, so 250 becomes "250exp"; nothing is
                    // written if the label is not assigned.
                    _hunterLvNextExp.text = value.ToString()+"exp";
                }
            }
        }

        float timeCount;

        public int nextRankExp {
            set {
                if (_hunterRankNextExp!=null) {
                    _hunterRankNextExp.text = value.ToString();
                }
            }
        }

		string saveUserName;
		public string userName
		{
			get{
				// Returns the label's current text, so it reflects whatever Update or
				// setInputShort last copied there, not only the last value assigned through this
				// setter.
				return _userName.text;
			}
            set {
                if (_userName!=null) {
                    _userName.text = value.ToString();
                }
            }
		}

        public float expLvBar {
            set {
                // Clamped into the 0 to 1 fill range, so 1.3 shows a full bar and -0.2 an empty
                // one.
                _nextHunterLvBar.fillAmount = Mathf.Clamp(value, 0.0f, 1.0f);
            }
        }

        public float expRankBar {
            set {
                _nextHunterRankBar.fillAmount = Mathf.Clamp(value, 0.0f, 1.0f);
            }
        }

        public int hunterLv {
            set {
                _hunterLv.text = value.ToString();
            }
        }

        public SimUIButton buttonDegree {
            get {
                return _changeDegree;
            }
        }

        public SimJsonDegreeData degreeData
        {
            get{
                return degreeData_;
            }
            set{
                degreeData_ = value;
            }
        }

        public SimUIButton buttonChangeFace {
            get {
                return _changeFace;
            }
        }

        public UIFont font {
            get {
                return _userName.bitmapFont;
            }
        }

        int overCharacter_;

        /// <summary>
        /// Update sets this to 8 when it truncates the name, and Setup resets it to 0.
        /// </summary>
        public int overCharacter
        {
            get{
                return overCharacter_;
            }
            set{
                overCharacter_ = value;
            }
        }

        public void InputDeselect()
        {
            _userNameInput.isSelected = false;
        }

        // ハンターランク
        [SerializeField]
        UILabel _hunterRankNextExp;
        // ハンターランクのバー (x:0~1)
        [SerializeField]
        UISprite _nextHunterRankBar;
        // ハンターレベル
        [SerializeField]
        UILabel _hunterLvNextExp;
        // ハンターレベルのバー (x:0~1)
        [SerializeField]
        UISprite _nextHunterLvBar;
        // ハンターレベル
        [SerializeField]
        UILabel _hunterLv;

        // ハンターランク
        [SerializeField]
        SimUIHunterRank _hunterRank;

		// ユーザー名
		[SerializeField]
		UILabel _userName;
		[SerializeField]
		UIInput _userNameInput;

        [SerializeField]
        SimUIButton _changeDegree;

        [SerializeField]
        SimUIButton _changeFace;
		
		// スタンプ
		[SerializeField]
		GameObject _stamp;

        [SerializeField]
        SimUIHunterDegree _degree;
        // ギルドデータ
        [SerializeField]
        SimUIHunterGuild _guild;
        SimJsonDegreeData degreeData_;

        /// <summary>
        /// 一言メッセージ
        /// </summary>
        // 一言メッセージ編集ボタン
        [SerializeField]
        SimUIButton _changeComment;
        public SimUIButton buttonChangeComment
        {
            get
            {
                return _changeComment;
            }
        }

        /// <summary>
        /// The name is assigned to both the label and saveUserName, so Update has a fallback if the
        /// input is cleared. The level-experience label gets expNext minus exp, so expNext 1200
        /// with exp 950 shows "250exp". The level bar and level number come from the level data
        /// looked up from the total exp.
        /// </summary>
        public void Setup(SimJsonProfile profileData) {
            // ハンターランク
            nextRankExp = profileData.hunterPointNext;

            //ハンターレベル
            nextLvExp = profileData.expNext - profileData.exp;

			// 表示名
            userName = saveUserName = profileData.userName;

            if (_degree != null)
            {
                // An explicitly assigned degree record takes precedence; the profile's degree is
                // used only when none was set.
                if (degreeData_ == null)
                {
                    _degree.Setup(profileData.degree);
                }
                else
                {
                    _degree.Setup(degreeData_);
                }
            }
            if (_guild != null)
            {
                // An empty guild name hides the guild display instead of setting it up.
                if (profileData.guildName != string.Empty)
                {
                    _guild.Setup(profileData.guildName, profileData.guildLevel);
                }
                else
                {
                    _guild.Hide();
                }
            }
            
            // ハンターレベル
            SimPlayerLevelData level = SimPlayerLevelUtil.GetLevelData(profileData.exp);

			// ハンターレベルバー
            expLvBar = level.expRate;

			// ハンターレベル
			hunterLv = level.level;
            
			// 表示名
			_userName.color = _userNameInput.activeTextColor;
			// Seeds the input with the same name, so Update's empty-check and length-check start
			// from the profile name.
			_userNameInput.value = userName.ToString();

			_userName.text = userName.ToString();

            // ハンターランク
            if (_hunterRank != null) {
                _hunterRank.Setup(profileData.hunterRankId);
            }

			//初期化
			_stamp.SetActive(false);
			// Together with hiding the stamp above, this restarts the delay, so after each Setup
			// the stamp reappears about 0.3 seconds later.
			timeCount = 0;
			overCharacter_ = 0;
        }

        void Update()
        {
			// Name checks run only while the input is not focused, so the text is not altered
			// while the player is typing.
			if (!_userNameInput.isSelected) {
				// An emptied name reverts to the last saved name in both the label and the input.
				if (DRAROTEC.SysStringExtension.IsNullOrEmpty(_userNameInput.value)) {
					_userName.text = saveUserName;
					_userNameInput.value = saveUserName;
				}
				// A 10-character name keeps only its first 8 characters, and overCharacter_
				// records 8.
				if (_userNameInput.value.Length > 8) {
					_userNameInput.value = _userNameInput.value.Substring(0, 8);
					overCharacter_ = 8;
				}
				// Records the label text each frame, so the next empty input restores the most
				// recently shown name.
				saveUserName = _userName.text;
			}

			// Time builds up only while the stamp is hidden; once it passes 0.3 seconds, the stamp
			// is switched on.
			if(_stamp.activeSelf == false){
				timeCount += Time.deltaTime;
			}

			if(0.3f<timeCount){
				_stamp.SetActive(true);
			}
        }

        void Start()
        {
            if (_userNameInput != null) {
                // Each change to the name input runs the fit routine on that input.
                _userNameInput.onChange.Add(new EventDelegate(() => SimTextUtil.JustFit(_userNameInput)));
            }
        }

        public void setInputCollider(bool isInput)
        {
            // Enables or disables the name label's collider; disabling it also drops focus from
            // the name input.
            this._userName.GetComponent<Collider>().enabled = isInput;
            if (isInput == false)
            {
                    _userNameInput.isSelected = false;
            }
        }

        public void setInputShort()
        {
            // Unlike Update, this copies the shortened text into the label as well, and it runs
            // regardless of focus.
            if (_userNameInput.value.Length > 8)
            {
                _userNameInput.value = _userNameInput.value.Substring(0, 8);
                _userName.text = _userNameInput.value;
            }
        }
    }
}
