/*
 * Fills the guild home's main page from two server records and exposes its buttons and indicators
 * to other code. SetupGuild writes the guild profile, ranking, level bar and member count into
 * labels. SetupShrine works through the shrine buildings by index, and each index is shared by the
 * bonus label, level label, slider, effect anchor and effect slot. It loads an elemental effect
 * prefab under each anchor and destroys the previous effect first. The badge and NG setters only
 * switch objects on or off, and OnDestroy releases any remaining effect instances.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIGuildHomeRoot01 : MonoBehaviour
    {
        // object
        [SerializeField] private GameObject _badgeMenber;
        [SerializeField] private GameObject _goMenberNG;
        [SerializeField] private GameObject _badgeHall;
        [SerializeField] private GameObject _goHallNG;
        [SerializeField] private GameObject _badgeBoard;
        [SerializeField] private GameObject _objectRequest;
        [SerializeField] private GameObject _objectScout;
        [SerializeField] private GameObject _objectCancel;

        // button
        [SerializeField] private SimUIButton _buttonConfirm;
        [SerializeField] private SimUIButton _buttonMenber;
        [SerializeField] private SimUIButton _buttonHall;
        [SerializeField] private SimUIButton _buttonBoard;
        [SerializeField] private SimUIButton _buttonRequest;
        [SerializeField] private SimUIButton _buttonScoutOK;
        [SerializeField] private SimUIButton _buttonScoutNG;
        [SerializeField] private SimUIButton _buttonCancel;
        [SerializeField] private SimUIButton[] _buttonBuff;

        // label
        [SerializeField] private UILabel _labelRanking;
        [SerializeField] private UILabel _labelBestRank;
        [SerializeField] private UILabel _labelLeader;
        [SerializeField] private UILabel _labelActivTime;
        [SerializeField] private UILabel _labelPolicy;
        [SerializeField] private UILabel _labelJoin;
        [SerializeField] private UILabel _labelLevel;
        [SerializeField] private UILabel _labelExp;
        [SerializeField] private UISlider _sliderExp;
        [SerializeField] private UILabel _labelExpNext;
        [SerializeField] private UILabel _labelMemberNum;
        [SerializeField] private UILabel _labelComment;
        [SerializeField] private UILabel _labelAltar;
        [SerializeField] private UILabel[] _labelBuff;
        [SerializeField] private UILabel _labelBadgeBoard;
        [SerializeField] private UILabel[] _labelBuffLevel;

        // transform
        [SerializeField] private Transform[] _transEffect;

        // slider
        [SerializeField] private UISlider[] _sliderBuff;

        private SimJsonGuildData jsonGuildData_;
        private SimJsonGuildShrineData jsonShrineData_;

        /// <summary>
        /// Holds the live effect instance for each shrine slot so it can be destroyed on the next
        /// SetupShrine or on OnDestroy. It has six entries, one for each name in getEffectPrefab_'s
        /// attribute table.
        /// </summary>
        private GameObject[] objEffect_ = new GameObject[6];

        // get/set
        public SimUIButton buttonConfirm
        {
            get { return _buttonConfirm; }
        }

        public SimUIButton[] buttonBuff
        {
            get { return _buttonBuff; }
        }

        public SimUIButton buttonMenber
        {
            get { return _buttonMenber; }
        }

        public SimUIButton buttonHall
        {
            get { return _buttonHall; }
        }

        public SimUIButton buttonBoard
        {
            get { return _buttonBoard; }
        }

        public GameObject objectRequest
        {
            get { return _objectRequest; }
        }

        public SimUIButton buttonRequest
        {
            get { return _buttonRequest; }
        }

        public bool dispMenberNG
        {
            set { _goMenberNG.SetActive(value); }
        }
        public bool dispHallNG
        {
            set { _goHallNG.SetActive(value); }
        }

        public GameObject objectScout
        {
            get { return _objectScout; }
        }

        public SimUIButton buttonScoutOK
        {
            get { return _buttonScoutOK; }
        }

        public SimUIButton buttonScoutNG
        {
            get { return _buttonScoutNG; }
        }

        public GameObject objectCancel
        {
            get { return _objectCancel; }
        }

        public SimUIButton buttonCancel
        {
            get { return _buttonCancel; }
        }
        public bool badgeMenber
        {
            set { _badgeMenber.SetActive(value); }
        }
        public bool badgeHall
        {
            set { _badgeHall.SetActive(value); }
        }
        /// <summary>
        /// Shows the board badge only for a positive count, but the count label is written even
        /// when it is zero or negative.
        /// </summary>
        public int badgeBoard
        {
            set
            {
                _badgeBoard.SetActive(0 < value);
                _labelBadgeBoard.text = value.ToString();
            }
        }

        public void Awake()
        {
        }

        // public function ----------------------------------------------- //
        public void SetupGuild(SimJsonGuildData jsonGuildData)
        {
            // A record with id 0 means no guild, so the method returns before storing the record,
            // and every label keeps its previous text.
            if (jsonGuildData.id == 0)
            {
                return;
            }

            jsonGuildData_ = jsonGuildData;

            // Ranking has three cases: a positive rank uses "compe_rank" with the number, a
            // negative rank shows the "still counting" text, and 0 shows "---".
            _labelRanking.text = jsonGuildData_.rank > 0 ? DRAROTEC.SysTextData.GetText("compe_rank", jsonGuildData_.rank.ToString()) : jsonGuildData_.rank < 0 ? DRAROTEC.SysTextData.GetText("guild_rank_counting") : "---";
            _labelLeader.text = jsonGuildData_.leader.name;
            _labelActivTime.text = SimBaseDataUtil.GetGuildActiveTime(jsonGuildData_.activeTime);
            _labelPolicy.text = SimBaseDataUtil.GetGuildActivity(jsonGuildData_.activity);
            _labelJoin.text = SimBaseDataUtil.GetGuildAdmission(jsonGuildData_.admission);
            _labelLevel.text = jsonGuildData_.level.ToString();
            _labelExp.text = jsonGuildData_.exp.ToString();
            // Level progress is exp / (exp + expNext). For example, exp 250 and expNext 750 give
            // 0.25.
            _sliderExp.value = (float)jsonGuildData_.exp / (float)(jsonGuildData_.exp + jsonGuildData_.expNext);
            _labelExpNext.text = DRAROTEC.SysTextData.GetText("guild_next_level", jsonGuildData_.expNext.ToString());
            // Member count uses the shared "equip_fraction" text with the current and maximum
            // counts, for example 12 and 30.
            _labelMemberNum.text = DRAROTEC.SysTextData.GetText("equip_fraction", jsonGuildData_.memberNum.ToString(), jsonGuildData_.memberMax.ToString());
            _labelComment.text = jsonGuildData_.comment;
            _labelAltar.text = DRAROTEC.SysTextData.GetText("guild_altar", jsonGuildData_.name);
        }

        public void SetupShrine(SimJsonGuildShrineData jsonShrineData)
        {
            jsonShrineData_ = jsonShrineData;
            // The building count drives the loop, so _labelBuff, _transEffect, _labelBuffLevel,
            // _sliderBuff and objEffect_ must each have at least that many entries.
            for (int i = 0; i < jsonShrineData_.building.Length; i++)
            {
                _labelBuff[i].text = jsonShrineData_.building[i].affectValue;

                // Destroys the effect from an earlier SetupShrine call before replacing it, so
                // repeated setups don't stack effects under the same anchor.
                if (objEffect_[i] != null)
                {
                    Destroy(objEffect_[i]);
                    objEffect_[i] = null;
                }
                // The loop index doubles as the attribute index, and the building's fire value
                // picks the effect level. Building 2 with fire 1 loads the "wood" level-01 prefab
                // under _transEffect[2].
                objEffect_[i] = getEffectPrefab_(i, jsonShrineData_.building[i].fire).InstantiateAsChild(_transEffect[i]);
                _labelBuffLevel[i].text = DRAROTEC.SysTextData.GetText("common_level", jsonShrineData_.building[i].level.ToString());
                // Each building's slider uses the same exp / (exp + expNext) ratio as the guild
                // level bar.
                _sliderBuff[i].value = (float)jsonShrineData_.building[i].exp / (float)(jsonShrineData_.building[i].exp + jsonShrineData_.building[i].expNext);
            }
        }

        // private function ---------------------------------------------- //
        private void release_()
        {
            for (int i = 0; i < objEffect_.Length; i++)
            {
                if (objEffect_[i] != null)
                {
                    Destroy(objEffect_[i]);
                    objEffect_[i] = null;
                }
            }
        }

        /// <summary>
        /// attr indexes the element name table, and level is padded to two digits in the asset key.
        /// </summary>
        private GameObject getEffectPrefab_(int attr,int level)
        {
            string[] attr_id = {"fire","water","wood","light","dark","none"};
            // For example, attr 1 and level 3 build the key ".../eff_sim_guild_water_lv03.prefab".
            string key = DRAROTEC.SysStringExtension.FormatString("Assets/DLC/Effects/sim/Prefabs/eff_sim_guild_{0}_lv{1:D2}.prefab", attr_id[attr], level);
            GameObject prefab = SimResourceManager.GetPrefab(key);
            return prefab;    
        }

        // work function ------------------------------------------------- //

        // event --------------------------------------------------------- //
        private void OnDestroy()
        {
            // Destroys any effect instances still held in objEffect_ when the page goes away.
            release_();
        }
    }
}
