/*
 * Heals a hunter once, when its life rate falls below 20, restoring the amount
 * GetMaxLifeWithRate(30) gives and playing an effect pack. The pack is loaded once when the object
 * is built.
 */
using Rpg.Battle.Data;


namespace Rpg.Battle.Ability
{
    public class HunterDyingRecovery : IHunterAbilityAffect
    {
        private EffectPack effect;

        /// <summary>
        /// Limits the heal to one use between Reset calls; a call where life is still at or above
        /// the threshold leaves it false.
        /// </summary>
        private bool isUsed;


        public HunterDyingRecovery()
        {
            this.effect = HunterBaseData.Instance.GetEffectPack("HN_ABI_DYING_RECOVERY");
            this.Reset();
        }


        public void Reset()
        {
            this.isUsed = false;
        }


        public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue, HunterAbilityBehaviour ability)
        {
            if (!this.isUsed && hunter != null)
            {
                HunterStatus status = hunter.Status;

                if (status.GetLifeRate() < 20)
                {
                    long value = status.GetMaxLifeWithRate(30);
                    // The comparison clamps the heal at MaxLife. For example, with MaxLife 1000
                    // and value 300, Life 150 becomes 450, while any Life above 700 becomes
                    // exactly 1000.
                    status.Life = status.Life > status.MaxLife - value ? status.MaxLife : status.Life + value;
                    hunter.CreateEffect(battleMaster, effect);

                    this.isUsed = true;
                }
            }
        }
    }
}
