/*
 * Holds a skill id paired with its level-up rate.
 */
namespace Simulation {
    /// <summary>
    /// モンスタースキルのレベルアップに使うレベル毎の確率
    /// </summary>
    public class SimMonsterSkillLevelupRate {
        public int skillId;
        public float rate;
    }
}
