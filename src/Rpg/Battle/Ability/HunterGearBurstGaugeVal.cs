/*
 * Changes the hunter's gear burst gauge through JudgeGearBurstCharge with false as the fourth
 * argument, the same id pattern as HunterGearBurstGaugeRate but with the other flag value.
 */
namespace Rpg.Battle.Ability
{
    public class HunterGearBurstGaugeVal : IHunterAbilityAffect
    {
        public void Reset()
        {
        }


        public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue, HunterAbilityBehaviour ability)
        {
            if (hunter != null)
            {
                switch (affectId)
                {
                    case 42:
                        battleMaster.JudgeGearBurstCharge(hunter, 0, effectValue, false, true);
                        break;

                    case 44:
                        battleMaster.JudgeGearBurstCharge(hunter, 0, effectValue, false, false);
                        break;

                    case 46:
                        // Id 46 negates effectValue, so the gauge is reduced; 42 and 44 differ
                        // only in the fifth flag.
                        battleMaster.JudgeGearBurstCharge(hunter, 0, -effectValue, false, false);
                        break;
                }
            }
        }
    }
}
