/*
 * Shows a monster's skill-learning rates: one row for each rate up to the number of rows, with
 * unused rows hidden.
 */
using System;
using UnityEngine;
using DRAROTEC;

// スキル取得確率テーブル ex.
namespace Simulation
{
    public class SimUIMonsterSkillGet : MonoBehaviour
    {
        [SerializeField] SkillList[] _skillLists; //スキルリスト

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
        /// スキル獲得確率を算出し、表示する
        /// </summary>
        public void Setup(SimJsonBreedMonsterData breedData)
        {
            //スキルレベルアップリストのセットアップ
            SimMonsterSkillLevelupRate[] rates = SimBreedLevelUtil.GetSkillLevelupRate(breedData, SimParamManager.strengthParameter.materialGear, null);
            int skillCount = Math.Min(_skillLists.Length, rates.Length);
            for (int skillIndex = 0; skillIndex < skillCount; skillIndex++)
            {
                SimJsonMonsterSkillBaseData skillData = SimParamManager.jsonGameBaseData.monsterSkill.Find(p => p.id == rates[skillIndex].skillId);
                _skillLists[skillIndex].goRoot.SetActive(true);
                // A skill id missing from the base data shows as formatted "skillId N" text
                // instead of a name.
                _skillLists[skillIndex].labelSkillName.text = skillData == null ? SysStringExtension.FormatString("skillId {0}", rates[skillIndex].skillId) : skillData.name;

                if (rates[skillIndex].rate > 0)
                {
                    _skillLists[skillIndex].labelRate.text = rates[skillIndex].rate.ToString("F1") + "%";
                }
                else
                {
                    _skillLists[skillIndex].labelRate.text = SysTextData.GetText("breed_cannot_study");
                }

                // Rate colour: green at 100% or more, white above 0 and red at 0 or below; there
                // is no acquisition colouring here.
                _skillLists[skillIndex].labelRate.color = rates[skillIndex].rate >= 100f ? new Color(0.07450980392156863f, 1f, 0f,1f) : ((rates[skillIndex].rate > 0f) ? Color.white : Color.red);
            }
            for (int skillIndex = skillCount; skillIndex < _skillLists.Length; ++skillIndex)
            {
                _skillLists[skillIndex].goRoot.SetActive(false);
            }
        }
    }
}
