/*
 * Changes the hunter's gear burst gauge through JudgeGearBurstCharge, passing true as the fourth
 * argument. affectId sets the sign of the amount and the fifth flag.
 */
namespace Rpg.Battle.Ability
{
    public class HunterGearBurstGaugeRate : IHunterAbilityAffect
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
                    case 43:
                        battleMaster.JudgeGearBurstCharge(hunter, 0, effectValue, true, true);
                        break;

                    case 45:
                        battleMaster.JudgeGearBurstCharge(hunter, 0, effectValue, true, false);
                        break;

                    case 47:
                        // Id 47 negates effectValue, so the same call lowers the gauge; 43 and 45
                        // differ only in the fifth flag.
                        battleMaster.JudgeGearBurstCharge(hunter, 0, -effectValue, true, false);
                        break;
                }
            }
        }
    }
}
