/*
 * Drives the advent quest top screen from a quest page. Setup clears what it built before, clones
 * the hidden cell template once per quest into the scroll view, and fills in the key item, title,
 * banner, icon and super quest try count. The deltaSuperTryCount setter redraws the try count and
 * its button labels relative to the server count. The cage animation is scrubbed or tweened in
 * proportion to quest counts, with the clip's length spread over numCage quests. Setup has to run
 * before the counts, the setter or the cage methods are used, because they read jsonData.
 */
using System;
using System.Linq;
using UnityEngine;

using DRAROTEC;

using JsonAdventQuestData   = Simulation.SimJsonAdventQuestData;
using JsonAdventQuestPage   = Simulation.SimJsonAdventQuestPage;

namespace Simulation
{
    public class SimUIAdventTop : MonoBehaviour
    {
        SimUIAdventCell[] cells_;
        JsonAdventQuestPage jsonData_;
        TweenAnimation tween_;
        SimUICommonIcon icon_;

        [SerializeField] GameObject _prefabAdventCell = null;
        [SerializeField] SimUIScrollView _scrollView = null;
        [SerializeField] UILabel _labelNumKey = null;
        [SerializeField] UILabel _labelItemName = null;
        [SerializeField] UILabel _labelRecover = null;
        [SerializeField] UILabel _labelSuperChallengeCount = null;
        [SerializeField] UILabel _labelSuperTitle = null;
        [SerializeField] SimUIButton _buttonSuper = null;
        [SerializeField] Animation _animeCage = null;
        [SerializeField] SimUITextureLoader _texSuperBanner = null;
        [SerializeField] UILabel[] _labelSuperButtons = null;
        [SerializeField] SimUIButton _buttonHelp = null;
        [SerializeField] Animation _animeSuperIncrease = null;
        [SerializeField] Transform _rootIcon = null;

        public SimUIButton buttonSuper { get { return _buttonSuper; } }
        public SimUIAdventCell[] cells { get { return cells_; } }
        public SimUIButton buttonHelp { get { return _buttonHelp; } }
        public JsonAdventQuestPage jsonData { get { return jsonData_; } }

        /// <summary>
        /// Write-only. The shown count is the server count plus the value given, and 0 shows the
        /// server count itself.
        /// </summary>
        public int deltaSuperTryCount
        {
            set
            {
                int count = value + jsonData.superQuestData.numTry;
                _labelSuperChallengeCount.text = count.ToString();
                // Example: with numTry 3 and a value of -3, the count is 0, so the text turns red
                // and every super button reads "advent_challenge_disable". A count of 1 or more
                // turns green and uses "advent_challenge_enable".
                _labelSuperChallengeCount.color = (count <= 0) ? new Color32(255, 0, 0, 255) : new Color32(0, 255, 80, 255);

                string textId = (count <= 0) ? "advent_challenge_disable" : "advent_challenge_enable";
                foreach (var label in _labelSuperButtons)
                {
                    label.text = SysTextData.GetText(textId);
                }
            }
        }

        /// <summary>
        /// numCage is the number of quests, and numOpenCage counts the quests cleared at least
        /// once. Both are returned as float so they can be used directly in the cage time ratios.
        /// </summary>
        public float numCage { get { return jsonData.questData.Length; } }
        public float numOpenCage { get { return jsonData.questData.Count(p => p.numClear > 0); } }
        public Animation animeSuperIncrease { get { return _animeSuperIncrease; } }

        public void Awake()
        {
            // The template stays inactive so that only its clones appear. Each clone is activated
            // in Setup.
            _prefabAdventCell.SetActive(false);
        }

        public void Setup(JsonAdventQuestPage jsonData)
        {
            // Clears the earlier cells and icon first, so Setup can be called again with a new
            // page.
            release_();
            jsonData_ = jsonData;
            cells_ = new SimUIAdventCell[jsonData.questData.Length];
            for (int i = 0; i < cells_.Length; ++i)
            {
                cells_[i] = _prefabAdventCell.InstantiateAsChild(_scrollView.transform).GetComponent<SimUIAdventCell>();
                cells_[i].gameObject.SetActive(true);
                cells_[i].Setup(jsonData, jsonData.questData[i]);
                // The button number is the quest index, so it maps straight back to
                // jsonData.questData.
                cells[i].button.buttonNo = i;
                _scrollView.AddCell(cells_[i]);
            }
            _scrollView.autoCentering = false;
            _scrollView.ResetPosition(true);

            _labelNumKey.text = SimItemUtil.GetItemNum(jsonData.itemId, jsonData.numItem);
            _labelItemName.text = SimItemUtil.GetItemName(jsonData.itemId);
            _labelSuperTitle.text = jsonData.title;
            // The banner id is padded to four digits. Example: bannerId 7 gives
            // "monster_0007.png".
            _texSuperBanner.filename = "Assets/DLC/2DTextures/Quest_Ruins_monster/monster_{0:0000}.png".FormatString(jsonData.superQuestData.bannerId);
            icon_ = SimObjectPool.CreateCommonIcon(_rootIcon);
            icon_.Setup(jsonData.itemId, 1, false, -1, 0);

            // Setting a delta of 0 draws the server's try count and the matching button text.
            deltaSuperTryCount = 0;
        }

        void OnDestroy()
        {
            release_();
        }

        void release_()
        {
            if (cells_ != null)
            {
                foreach (var cell in cells_)
                {
                    if (cell != null) { Destroy(cell); }
                }
                cells_ = null;
            }

            if (icon_ != null)
            {
                Destroy(icon_.gameObject);
                icon_ = null;
            }
        }

        /// <summary>
        /// Freezes the cage at a pose proportional to num. Example: 5 quests, num 2 and a 1-second
        /// clip give a time of 0.4 seconds. Speed 0 holds that time and Sample applies the pose at
        /// once.
        /// </summary>
        public void SetCage(float num)
        {
            AnimationClip clip = _animeCage.clip;
            AnimationState state = _animeCage[clip.name];
            state.weight = 1.0f;
            state.time = (num / numCage) * _animeCage.clip.length;
            state.speed = 0.0f;
            state.enabled = true;
            _animeCage.Sample();
        }

        /// <summary>
        /// Tweens between the clip times for numFrom and numTo, using the same ratio as SetCage.
        /// IsCageAnimating reports whether this tween is still enabled.
        /// </summary>
        public void StartCageAnimation(float numFrom, float numTo, float speed)
        {
            float from = (numFrom / numCage) * _animeCage.clip.length;
            float to = (numTo / numCage) * _animeCage.clip.length;
            tween_ = TweenAnimation.Begin(_animeCage, from, to, speed);
        }

        public bool IsCageAnimating()
        {
            return tween_ != null && tween_.enabled;
        }
    }
}
