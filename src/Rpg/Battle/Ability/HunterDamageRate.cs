/*
 * Deals ability-driven damage to the hunter itself, scaled from its own life. affectId chooses
 * whether the amount is based on current life or on maximum life.
 */
namespace Rpg.Battle.Ability
{
    public class HunterDamageRate : IHunterAbilityAffect
    {
        public void Reset()
        {
        }


        public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue, HunterAbilityBehaviour ability)
        {
            if (hunter != null)
            {
                HunterStatus status = hunter.Status;

                switch (affectId)
                {
                    // The attacker is passed as null. Id 72 bases the amount on current life and
                    // 73 on max life, both at effectValue; any other id, or a null hunter, does
                    // nothing.
                    case 72:
                        battleMaster.JudgeHunterDamage(null, hunter, DamageType.Normal, status.GetLifeWithRate(effectValue));
                        break;

                    case 73:
                        battleMaster.JudgeHunterDamage(null, hunter, DamageType.Normal, status.GetMaxLifeWithRate(effectValue));
                        break;
                }
            }
        }
    }
}
