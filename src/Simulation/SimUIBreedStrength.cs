/*
 * Fills a breed-result panel for one monster: its name, awakening count, icon, two stat blocks and
 * a list of skill-learning rates. Setup fills the single-monster block (_BreedParam) and creates
 * the icon. ReSetup and ReIconSetup then redraw that block or only the icon, and both need the
 * icon Setup created. SetupStrength fills the combined after-breed block (_afterBreedParam) and
 * decides whether its numbers flash, stay plain or are blanked. Every entry point ends in
 * SetupSkillList, which fills as many skill rows as there are both rows and rates and hides the
 * rest.
 */
using System;
using UnityEngine;
using DRAROTEC;

// 育成結果用パラメーター表示調整
namespace Simulation
{
    public class SimUIBreedStrength : MonoBehaviour
    {
        /// <summary>
        /// Created on the first Setup that has an icon transform, then reused by later Setup,
        /// ReSetup and ReIconSetup calls.
        /// </summary>
        GameObject goIcon_ = null;
        [SerializeField] Transform _iconTransform;
        [SerializeField] UILabel _labelName;
        /// <summary>
        /// Filled by Setup and ReSetup; _afterBreedParam below is filled only by SetupStrength.
        /// </summary>
        [SerializeField] GearParam _BreedParam; //育成単体パラ
        [SerializeField] GearParam _afterBreedParam;  //育成複数合計パラ
        [SerializeField] Transform _root;
        public Transform root { get { return _root; } }
        [SerializeField] UILabel _labelLimit;  //覚醒値
        [SerializeField] SkillList[] _skillLists; //スキルリスト

        /// <summary>
        /// One stat block of labels; _labelCritical may be left unassigned, and every method checks
        /// it for null before use.
        /// </summary>
        [Serializable]
        class GearParam
        {
            public UILabel _labelLevel;
            public UILabel _labelLevelLimit;
            public UILabel _labelPower;
            public UILabel _labelCritical;
            public UILabel _labelHp;

            public void Setup(SimJsonBreedMonsterData breedData, int limit = 0)
            {
                SimJsonBreedMonsterBaseData baseData = SimBaseDataUtil.GetBaseData(breedData);

                _labelLevel.text = breedData.level.ToString();
                // The level cap is the rarity's levelMax from the game base data plus limit, so a
                // levelMax of 50 with limit 2 shows 52.
                string LimitLevelMaxStr = (SimParamManager.jsonGameBaseData.breedMonsterMaxLevelData.Find(p => p.rarity == baseData.rarity).levelMax + limit).ToString();
                _labelLevelLimit.text = SysTextData.GetText("equip_max_level", LimitLevelMaxStr);
                _labelPower.text = breedData.attack.ToString();
                if (_labelCritical != null)
                {
                    _labelCritical.text = breedData.hp.ToString();
                }
                _labelHp.text = breedData.hp.ToString();
            }

            /// <summary>
            /// 数字の上昇している所を通常の色に戻す
            /// </summary>
            public void SetupOffColor()
            {
                // Each tween is disabled before its colour is set so it stops driving the label
                // colour and the reset value stays.
                _labelLevel.GetComponent<TweenColor>().enabled = false;
                _labelLevel.color = Color.white;
                _labelPower.GetComponent<TweenColor>().enabled = false;
                _labelPower.color = Color.white;
                if (_labelCritical != null)
                {
                    _labelCritical.GetComponent<TweenColor>().enabled = false;
                }
                if (_labelCritical != null)
                {
                    _labelCritical.color = Color.white;
                }
                _labelHp.GetComponent<TweenColor>().enabled = false;
                _labelHp.color = Color.white;
                _labelLevelLimit.GetComponent<TweenColor>().enabled = false;
                // The level-limit label goes back to this fixed non-white colour, not to white
                // like the other labels.
                _labelLevelLimit.color = new Color32(255, 254, 00, 255);
            }

            /// <summary>
            /// Only the level-limit label flashes here, apart from the stat labels that
            /// SetupOnColor switches on.
            /// </summary>
            public void SetupOnColorLimit()
            {
                _labelLevelLimit.GetComponent<TweenColor>().enabled = true;
            }

            /// <summary>
            /// 数字の上昇している所を点滅色をつける
            /// </summary>
            public void SetupOnColor()
            {
                _labelLevel.GetComponent<TweenColor>().enabled = true;
                _labelPower.GetComponent<TweenColor>().enabled = true;
                _labelHp.GetComponent<TweenColor>().enabled = true;
                if (_labelCritical != null)
                {
                    _labelCritical.GetComponent<TweenColor>().enabled = true;
                }
            }

            /// <summary>
            /// 数字をなしにして、画像ですべて表示する
            /// </summary>
            public void SetupNone()
            {
                _labelLevel.text = string.Empty;
                _labelLevelLimit.text = string.Empty;
                _labelPower.text = string.Empty;
                _labelHp.text = string.Empty;
                if (_labelCritical != null)
                {
                    _labelCritical.text = string.Empty;
                }
            }
        }

        [Serializable]
        class SkillList
        {
            [SerializeField]
            public GameObject goRoot; //ルート
            [SerializeField]
            public UILabel labelSkillName;
            [SerializeField]
            public UILabel labelRate;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Setup(SimJsonBreedMonsterData breedData, int[] getSkillIds = null, bool isGetSkill = false)
        {
            // When no base data is found the method returns before any label, icon or skill row is
            // touched.
            SimJsonBreedMonsterBaseData baseData = SimBaseDataUtil.GetBaseData(breedData);
            if (baseData == null)
            {
                return;
            }

            // The monster's own exceedLimit raises the level cap shown in this block.
            _BreedParam.Setup(breedData, breedData.exceedLimit);  //素材モンスターのパラ
            string[] LimitBreakValue = new string[2];
            LimitBreakValue[0] = breedData.exceedLimit.ToString();
            // Index 1 holds the maximum limit-break count from the level base data, which is also
            // the second value on the awakening label.
            LimitBreakValue[1] = SimBaseDataUtil.GetLevelBaseData(breedData).maxLimitBreak.ToString();
            _labelName.text = SimBaseDataUtil.GetMonsterBaseData(breedData.id).name;
            _labelLimit.text = SysTextData.GetText("equip_fraction", breedData.exceedLimit.ToString(), SimBaseDataUtil.GetLevelBaseData(breedData).maxLimitBreak);
            if (_iconTransform != null)
            {
                // The icon prefab is instantiated only once; later calls just run its Setup again.
                if (goIcon_ == null)
                {
                    goIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab").InstantiateAsChild(_iconTransform);
                }
                goIcon_.GetComponent<SimUIGearIcon>().Setup(SimBaseDataUtil.GetBaseData(breedData).eggId,false,breedData.level,breedData.isNew);
                // The icon's label mode is set after its Setup call on every pass.
                goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;
            }
            SetupSkillList(breedData, getSkillIds, isGetSkill);
        }
        /// <summary>
        /// 再初期化 育成比較時に左側のアイコンだけ再設定する
        /// </summary>
        public void ReSetup(SimJsonBreedMonsterData breedData, int[] getSkillIds = null, bool isGetSkill = false)
        {
            // ReSetup uses goIcon_ without a null check, so Setup must already have created the
            // icon. The skill list is redrawn with no acquired-skill colouring.
            SimJsonBreedMonsterBaseData baseData = SimBaseDataUtil.GetBaseData(breedData);
            if (baseData == null)
            {
                return;
            }

            _BreedParam.Setup(breedData, breedData.exceedLimit);  //素材モンスターのパラ
            goIcon_.GetComponent<SimUIGearIcon>().Setup(SimBaseDataUtil.GetBaseData(breedData).eggId, false, breedData.level, false);
            goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;

            SetupSkillList(breedData, null, false);
        }
        /// <summary>
        /// 育成後の育成したモンスターの表示
        /// </summary>
        /// <param name="breedData"></param>
        public void SetupStrength(SimJsonBreedMonsterData breedData, bool isLevelUp = true, int exceedLimit = 0, int orijinGearLevel = 0, int[] getSkillIds = null, bool isGetSkill = false, SimJsonBreedMonsterData initBreedData = null)
        {
            // SetupStrength shows the monster after breeding in the combined block, using the
            // exceedLimit passed in rather than the monster's own value.
            SimJsonBreedMonsterBaseData baseData = SimBaseDataUtil.GetBaseData(breedData);//レベル・力・HP
            if (baseData == null)
            {
                return;
            }
            // A value of 0 means no original level was given, so the current level counts as the
            // level before breeding.
            if (orijinGearLevel == 0)
            {
                orijinGearLevel = breedData.level;
            }

            _afterBreedParam.Setup(breedData, exceedLimit);
            // With a cap of 50, a level of 50 and no original level given, the original becomes 50
            // and the numbers are blanked. If the original was 48, the numbers stay.
            if (breedData.level >= SimBreedLevelUtil.getLimitLevelMax(breedData, exceedLimit) && orijinGearLevel == breedData.level)
            {
                _afterBreedParam.SetupNone();
            }

            // The flash or plain colours are still applied after SetupNone, so they affect the
            // label state even when the numbers are blank.
            if (isLevelUp)
            {
                _afterBreedParam.SetupOnColor();
            }
            else
            {
                _afterBreedParam.SetupOffColor();
            }

            SetupSkillList(breedData, getSkillIds, isGetSkill, initBreedData);
        }
        /// <summary>
        /// 育成後のアイコン画像だけ再Setupする
        /// </summary>
        /// <param name="breedData"></param>
        public void ReIconSetup(SimJsonBreedMonsterData breedData)
        {
            // ReIconSetup also needs the icon created by Setup, and it always passes isNew as
            // false.
            goIcon_.GetComponent<SimUIGearIcon>().Setup(SimBaseDataUtil.GetBaseData(breedData).eggId, false, breedData.level, false);
            goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;
        }

        /// <summary>
        /// The rates come from SimBreedLevelUtil using the current material gear and the optional
        /// initial data. With 4 rows and 2 rates, rows 0–1 are filled and rows 2–3 are hidden.
        /// </summary>
        void SetupSkillList(SimJsonBreedMonsterData breedData, int[] getSkillIds = null, bool isGetSkill = false, SimJsonBreedMonsterData initBreedData = null)
        {
            //スキルレベルアップリストのセットアップ
            SimMonsterSkillLevelupRate[] rates = SimBreedLevelUtil.GetSkillLevelupRate(breedData, SimParamManager.strengthParameter.materialGear, initBreedData);

            int skillCount = Math.Min(_skillLists.Length, rates.Length);
            for (int skillIndex = 0; skillIndex < skillCount; skillIndex++)
            {
                SimJsonMonsterSkillBaseData skillData = SimParamManager.jsonGameBaseData.monsterSkill.Find(p => p.id == rates[skillIndex].skillId);
                _skillLists[skillIndex].goRoot.SetActive(true);
                _skillLists[skillIndex].labelSkillName.text = skillData.name;

                // A rate of 0 or below shows the cannot-learn text instead of a percentage;
                // positive rates show one decimal place, such as 12.5%.
                if (rates[skillIndex].rate > 0)
                {
                    _skillLists[skillIndex].labelRate.text = rates[skillIndex].rate.ToString("F1") + "%";
                }
                else
                {
                    _skillLists[skillIndex].labelRate.text = SysTextData.GetText("breed_cannot_study");
                }

                // In acquisition mode every row is first greyed. Otherwise the rate label is green
                // at 100% or more, white above 0 and red at 0 or below.
                if (isGetSkill)
                {
                    _skillLists[skillIndex].labelRate.color = new Color(150f / 255f, 150f / 255f, 150f / 255f);
                    _skillLists[skillIndex].labelSkillName.color = new Color(150f / 255f, 150f / 255f, 150f / 255f);
                }
                else
                {
                    _skillLists[skillIndex].labelRate.color = rates[skillIndex].rate >= 100f ? new Color(0.07450980392156863f, 1f, 0f, 1f) : ((rates[skillIndex].rate > 0f) ? Color.white : Color.red);
                }

                //スキルを獲得したか
                if (getSkillIds != null && isGetSkill)
                {
                    // Rows whose skill id is in getSkillIds turn green over the grey; the inner
                    // loop stops at the first match.
                    foreach(int id in getSkillIds)
                    {
                        //同種類持っている時
                        if (id == skillData.id)
                        {
                            _skillLists[skillIndex].labelRate.color = Color.green;
                            _skillLists[skillIndex].labelSkillName.color = Color.green;
                            break;
                        }
                    }
                }
                
            }
            // Rows past the filled count are hidden so that rows from an earlier, longer list do
            // not stay visible.
            for (int skillIndex = skillCount; skillIndex < _skillLists.Length; ++skillIndex)
            {
                _skillLists[skillIndex].goRoot.SetActive(false);
            }
        }
    }
}
