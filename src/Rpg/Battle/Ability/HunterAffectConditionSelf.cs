/*
 * Applies one status condition chosen by affectId, going from the ability's affectId to a
 * Hunter.ConditionFactor and handing it to AffectDispatcher.AffectHunterCondition. The call also
 * carries the ability's base data (affectRate, param2, affectTime), the effect value and a single
 * roulette roll from the battle's Judgment. The two private AffectCondition overloads differ only
 * in the last flag they forward, and the switch picks which one each condition uses. The class
 * holds no state, so Reset has nothing to clear.
 */
namespace Rpg.Battle.Ability
{
    public class HunterAffectConditionSelf : IHunterAbilityAffect
    {
        public void Reset()
        {
        }


        public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue, HunterAbilityBehaviour ability)
        {
            // With no monster given, the battle's leader monster is used instead, so the
            // dispatcher always receives a Battler as the affecter argument.
            Battler target = monster != null ? (Battler)monster : battleMaster.LeaderMonster;

            var baseData = ability.BaseData;
            // 確率算出.
            int roulette = battleMaster.Judgment.PlayRoulette();

            // Each listed id maps to exactly one ConditionFactor and passes the same base-data
            // fields; only the factor and the flag differ between cases, so adding a condition
            // means adding one case here.
            switch (affectId)
            {
                case 74:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Poison, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 毒付加処理.
                    break;

                case 75:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Blind, roulette,  baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 暗闇付加処理.
                    break;

                case 76:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Weak, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 衰弱付加処理.
                    break;

                case 77:
                    // Armor uses the overload that forwards isGood as true; the other conditions,
                    // apart from Regeneration, go through the overload that passes false.
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Armor, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime, true); // 装甲加算付加処理.
                    break;

                case 78:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Stun, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 気絶付加処理.
                    break;

                case 79:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Sleep, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 睡眠付加処理.
                    break;

                case 80:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Flames, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 炎上付加処理.
                    break;

                case 81:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Freeze, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 氷結付加処理.
                    break;

                case 82:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Bind, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 束縛付加処理.
                    break;

                case 83:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Shock, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 感電付加処理.
                    break;

                case 84:
                    // Like Armor, Regeneration forwards isGood as true.
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Regeneration, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime, true); // リジェネ付加処理.
                    break;

                case 86:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Berserk, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 狂化付加処理.
                    break;

                case 87:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Zombie, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // ゾンビ付加処理.
                    break;

                case 90: //沈黙（抑制）付与
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Suppression, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 抑制付加処理.
                    break;

                case 92: //病気付与
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Sick, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 病魔付加処理.
                    break;

                case 152:
                    AffectCondition(battleMaster, target, hunter, Hunter.ConditionFactor.Death, roulette, baseData.affectRate, effectValue, baseData.param2, baseData.affectTime); // 絶命付加処理.
                    break;

                // Ids with no case, such as 85, 88, 89 and 91, apply nothing, but the roulette
                // roll above has still been drawn.
                default:
                    break;
            }
        }


        /// <summary>
        /// Forwards every argument to the dispatcher and fixes the last two flags at false; it
        /// behaves the same as the overload below called with isGood false.
        /// </summary>
        private void AffectCondition(BattleMaster battleMaster, Battler affecter, Hunter hunter, Hunter.ConditionFactor factor, int roulette, int affectRate, int affectValue, int optionValue, float affectTime)
        {
            AffectDispatcher.AffectHunterCondition(
                battleMaster,
                affecter,
                hunter,
                factor,
                roulette,
                affectRate,
                affectValue,
                optionValue,
                affectTime,
                false,
                false);
        }


        /// <summary>
        /// Same call as the overload above, except that the caller's isGood is forwarded as the
        /// last argument instead of false.
        /// </summary>
        private void AffectCondition(BattleMaster battleMaster, Battler affecter, Hunter hunter, Hunter.ConditionFactor factor, int roulette, int affectRate, int affectValue, int optionValue, float affectTime, bool isGood)
        {
            AffectDispatcher.AffectHunterCondition(
                battleMaster,
                affecter,
                hunter,
                factor,
                roulette,
                affectRate,
                affectValue,
                optionValue,
                affectTime,
                false,
                isGood);
        }
    }
}
