/*
 * Two row parts for skill level-up chances. Each looks up the skill by id, shows its short name,
 * and leaves its labels unchanged if the id is not found.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIMonsterSkillPossibility01 : MonoBehaviour
    {
        [SerializeField] UILabel _labelName;
        [SerializeField] UILabel[] _labelRate;

        public void Setup(SimJsonMonsterSkillLvupGearInfo skillInfo)
        {
            SimJsonMonsterSkillBaseData baseData = SimParamManager.jsonGameBaseData.monsterSkill.Find(p => p.id == skillInfo.id);
            if (baseData == null)
            {
                return;
            }

            _labelName.text = baseData.shortName;
            // Label i shows skillInfo.rate[i] as a percentage, so rate needs at least as many
            // entries as there are labels.
            for (int i = 0; i < _labelRate.Length; ++i)
            {
                _labelRate[i].text = skillInfo.rate[i].ToString() + "%";
            }
        }
    }

    public class SimUIMonsterSkillPossibility02 : MonoBehaviour
    {
        [SerializeField] UILabel _labelName;
        [SerializeField] UILabel _labelIcon;

        public void Setup(SimJsonMonsterSkillLvupInfo skillInfo)
        {
            SimJsonMonsterSkillBaseData baseData = SimParamManager.jsonGameBaseData.monsterSkill.Find(p => p.id == skillInfo.id);
            if (baseData == null)
            {
                return;
            }

            _labelName.text = baseData.shortName;
            // The rate is turned into icon text by SimBreedLevelUtil rather than shown as a
            // number.
            _labelIcon.text = SimBreedLevelUtil.GetSkillLevelupIcon(skillInfo.rate);
        }
    }
}
