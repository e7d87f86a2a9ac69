/*
 * Fills the GvG quest detail panel from the quest list and one quest index. Setup looks up the
 * quest's base data and sets the title, type sprite, gp, clear count and rival guild name. It
 * enables solo or multi by the quest's play limit and lists the regulation entries that carry a
 * bonus for this quest type. It then activates only the root for this type and fills the
 * type-specific parts: the wave and one damage figure for type 0; per-monster stats, damage and an
 * optional monster limit for type 1; the hidden monster and time limit for type 2.
 */
using System.Linq;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimUIGvGQuestDetail : MonoBehaviour
    {
        [SerializeField]
        UILabel _labelTitle;
        [SerializeField]
        UISprite _sprQuestType;
        [SerializeField]
        UILabel _labelGp;
        [SerializeField]
        UILabel _labelClear;
        [SerializeField]
        SimUIButton _buttonSolo;
        [SerializeField]
        SimUIButton _buttonMulti;
        [SerializeField]
        Animation _anime;

        [SerializeField]
        UILabel _labelRivalGuildName;

        [SerializeField]
        UISprite _spriteQuestIcon;

        /// <summary>
        /// One root per quest type, indexed by type; only the matching root is active.
        /// </summary>
        [SerializeField]
        GameObject[] _goRoots;

        [System.Serializable]
        class RegulationInfo
        {
            public SimUITextureLoader texIcon;
            public UILabel labelText;
            public GameObject goInfo;
        }
        /// <summary>
        /// A fixed number of slots; matching regulation entries beyond this count are not shown.
        /// </summary>
        [SerializeField]
        RegulationInfo[] _regulations;

        [System.Serializable]
        class DamageInfo
        {
            public GameObject goInfo;
            public UILabel labelText;
        }

        [SerializeField]
        private DamageInfo[] _damageInfo;

        [SerializeField]
        private GameObject _goDamageInfo;

        [SerializeField]
        private UILabel _labelWave;

        [System.Serializable]
        class MonsterInfo
        {
            public SimUIButton button;
            public UILabel labelWave;
            public UILabel labelAttackRate;
            public UILabel labelHpRate;
            public UILabel labelNumMonster;
        }

        //モンスター情報表示
        [SerializeField]
        MonsterInfo[] _monsterInfos;

        //モンスター上限数
        [SerializeField]
        UILabel _monsterLimit;
        //隠しクエスト
        [SerializeField]
        private UILabel _labelMonsterName;
        [SerializeField]
        private SimUITextureLoader _texMonster;

        [SerializeField]
        private UILabel _labelLimitTime;

        [SerializeField]
        private UILabel _labelEvent;

        [SerializeField] private SimUIQuestLimitation _questLimitaion;

        SimJsonGvGQuestList jsonData_;
        int questType_;
        SimJsonGvGQuestData questData_;
        SimJsonQuestBaseData questBaseData_;

        /// <summary>
        /// Built in Setup from the monster info buttons, so it stays null until Setup runs.
        /// </summary>
        SimUIButton[] buttonDiscover_;

        [SerializeField] private GameObject _goContinue;
        [SerializeField] private UILabel _labelContinue;

        public SimUIButton buttonSolo { get { return _buttonSolo; } }
        public SimUIButton buttonMulti { get { return _buttonMulti; } }
        public SimUIButton[] buttonDiscover{get { return buttonDiscover_; }}
        public Animation anime { get { return _anime; } }

        public void Setup(SimJsonGvGQuestList jsonData, int questType, int monsterLimit = 0)
        {
            jsonData_ = jsonData;
            questType_ = questType;
            questData_ = jsonData_.quest[questType_];
            questBaseData_ = SimBaseDataUtil.GetQuestBaseData(questData_.questId);

            _labelTitle.text = SimQuestUtil.GetQuestTitleOneLine(questBaseData_);
            // The type is formatted as two digits; for example, type 1 gives the suffix 01.
            _sprQuestType.spriteName = "spr_gvg_quest_titile_{0:D2}".FormatString(questType_);
            _labelGp.text = questData_.gp.ToString();
            _labelClear.text = questData_.clear.ToString();

            _labelRivalGuildName.text = SimParamManager.jsonGuildHome.gvgOpen.rivalName;


            if (buttonSolo != null)
            {
                // The solo button is enabled unless the quest is multi-only, and the multi button
                // unless it is solo-only.
                buttonSolo.isEnable = questBaseData_.playLimit != GameDef.QUEST_PLAY_LIMIT_MULTI;
            }
            if (buttonMulti != null)
            {
                buttonMulti.isEnable = questBaseData_.playLimit != GameDef.QUEST_PLAY_LIMIT_SOLO;
            }

            // Maps quest type to the bonus flag index in reverse order: type 2 reads bonus[0],
            // type 1 reads bonus[1] and type 0 reads bonus[2].
            var qi = questType_ == 2 ? 0 :
                     questType_ == 1 ? 1 :
                                       2;
            // 報酬スコア
            var items = jsonData_.regulation.Where(p => p.bonus[qi]).ToArray();
            var count = items.Length;
            // Clamped to the slots available. For example, 5 matches with 3 slots fill all 3,
            // while 2 matches with 3 slots fill 2 and hide the third.
            if(count > _regulations.Length) { count = _regulations.Length; }
            for(int i = 0; i < count; ++i)
            {
                _regulations[i].goInfo.SetActive(true);
                // The icon file name uses the icon id padded to eight digits.
                _regulations[i].texIcon.filename = "Assets/DLC/2DTextures/Score_Icon/score_{0:D8}.png".FormatString(items[i].iconId);
                _regulations[i].labelText.text = items[i].title;
            }
            for (int i = count; i < _regulations.Length; ++i)
            {
                _regulations[i].goInfo.SetActive(false);
            }

            buttonDiscover_ = _monsterInfos.Select(p => p.button).ToArray();

            for(int i = 0; i < _goRoots.Length; ++i)
            {
                _goRoots[i].SetActive(i == questType);
            }

            // コンティニュー可能な残り回数
            _goContinue.SetActive(questData_.isLimitedContinue);
            // With continues left, the count is inserted into the enable text; at 0 the disable
            // text is used.
            _labelContinue.text = questData_.continuableNum > 0 ? SysTextData.GetText("quest_dialog_continue_enable", questData_.continuableNum.ToString()) : SysTextData.GetText("quest_dialog_continue_disable");


            switch (questType)
            {
            //quest_order
            case 0:
                // Type 0 shows the wave count and only the first damage slot, filled from
                // damage[3], so damage needs at least four entries.
                _labelWave.text = SysTextData.GetText("formation_wave2", questData_.wave);
                _goDamageInfo.SetActive(true);
                _damageInfo[0].goInfo.SetActive(true);
                _damageInfo[0].labelText.text = jsonData_.damage[3].ToString();
                _damageInfo[1].goInfo.SetActive(false);
                _damageInfo[2].goInfo.SetActive(false);
                _monsterLimit.gameObject.SetActive(false);
                break;
            //quest_kaitou
            case 1:
                _goDamageInfo.SetActive(true);
                // Slot i reads monster[i], damage[i] and _damageInfo[i], so these must be at least
                // as long as _monsterInfos. The button number i is what the detail window uses to
                // pick the monster for the discovery dialog.
                for (int i = 0; i < _monsterInfos.Length; i++)
                {
                    _monsterInfos[i].button.buttonNo = i;
                    _monsterInfos[i].labelWave.text = SysTextData.GetText("formation_wave2",questData_.monster[i].wave);
                    _monsterInfos[i].labelAttackRate.text = SysTextData.GetText("guild_quest_rate_unit", questData_.monster[i].attackRate);
                    _monsterInfos[i].labelHpRate.text = SysTextData.GetText("guild_quest_rate_unit", questData_.monster[i].hpRate);
                    // Shows the discovered count against the expected number, for example 2 found
                    // of 5.
                    _monsterInfos[i].labelNumMonster.text = SysTextData.GetText("guild_quest_monster_found", questData_.monster[i].discover.Length, questData_.monster[i].num);

                    _damageInfo[i].goInfo.SetActive(true);
                    _damageInfo[i].labelText.text = jsonData_.damage[i].ToString();
                }
                //モンスター上限数があるなら
                _monsterLimit.gameObject.SetActive(monsterLimit > 0);
                // The label text is set even when it is hidden because the limit is 0.
                _monsterLimit.text = SysTextData.GetText("pvp_monster_limit", monsterLimit);
                break;
            //quest_en
            case 2:
                var monsterBase = SimBaseDataUtil.GetMonsterBaseData(questData_.monsterId);
                // When the monster has no base data, the name label and the texture keep their
                // previous values.
                if (monsterBase != null)
                {
                    _labelMonsterName.text = monsterBase.name;
                    //核でのファイル検索
                    _texMonster.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon_Default/core_{0:d2}.png", monsterBase.classis);
                }

                // The time limit is formatted by SimTimeUtil before it is inserted into the text.
                _labelLimitTime.text = SysTextData.GetText("guild_quest_limit_time", SimTimeUtil.GetTimeString(questData_.limit));

                _goDamageInfo.SetActive(false);
                _monsterLimit.gameObject.SetActive(false);

                break;
            }
        }

        /// <summary>
        /// Has an empty body; nothing is released here.
        /// </summary>
        public void releaseData_()
        {

        }
    }
}
