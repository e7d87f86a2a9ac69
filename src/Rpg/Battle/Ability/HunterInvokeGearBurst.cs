/*
 * Turns a hunter ability effect into a queued gear burst command. When the hunter's status is
 * responsible and the ability's affect-rate roll passes, an InvokeGearBurst command is enqueued
 * with the hunter's id and the effect value as its gear burst id.
 */
using Rpg.Battle.Command;

namespace Rpg.Battle.Ability
{
    /// <summary>
    /// ギアバースト発動
    /// </summary>
    public class HunterInvokeGearBurst : IHunterAbilityAffect
    {
        #region Constructor
        #endregion

        #region Methods
        public void Reset()
        {
        }

        public void Affect(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue, HunterAbilityBehaviour ability)
        {
            // Hunters whose status is not responsible enqueue nothing.
            if (!hunter.Status.IsResponsible) return;

            var data = ability.BaseData;
            var affectRate = data.affectRate;
            // A rate of 100 skips the roulette call entirely. Any other rate, say 30, enqueues
            // only when that roulette roll passes.
            if (affectRate == 100 || battleMaster.Judgment.DecideWithRoulette(affectRate))
            {
                var invoke = battleMaster.Enqueue<InvokeGearBurst>();
                invoke.InvokerId = hunter.Id;
                // The ability's effect value is reused directly as the gear burst id.
                invoke.GearBurstId = effectValue;
            }
        }
        #endregion
    }
}
