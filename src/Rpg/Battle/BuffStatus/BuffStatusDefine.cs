/*
 * Buff and debuff behaviours for hunter and monster factors. On activation each one shows a status
 * up or down message when the effect value is nonzero, cancels the delayed action under its key,
 * and plays its factor's sound pack under that key. On deactivation it zeroes the effect value and
 * cancels the same key. While active it counts effectTime down by the frame delta. The speed
 * variants also raise an UpdateSpeed action-policy flag on both gain and loss.
 */
using UnityEngine;

using System.Linq;

using DRAROTEC;
using Rpg.Battle;

namespace Rpg.Battle.BuffStatus
{
    /// <summary>
    /// Behaviour for one hunter factor. The displayed name and the up/down suffixes fall back to
    /// the factor name and the shared text entries.
    /// </summary>
    public class HunterBuffStatus : AlterBehaviour<Hunter.BuffStatusFactor>
    {
        string statusName;
        string strFactor;
        Rpg.Battle.Data.SEPack sePack;

        /// <summary>
        /// Field initializers run before the constructor body, so these text lookups happen first
        /// and are then replaced by any non-empty constructor argument.
        /// </summary>
        protected string strStatusUp = SysTextData.GetText("battle_msg_status_up");
        protected string strStatusDown = SysTextData.GetText("battle_msg_status_down");

        public HunterBuffStatus(Hunter.BuffStatusFactor factor, string statusName = null, string statusUp = null, string statusDown = null)
            : base(factor, false)
        {
            this.strFactor = factor.ToString();
            this.statusName = string.IsNullOrEmpty(statusName) ? this.strFactor : statusName;

            if(!string.IsNullOrEmpty(statusUp))
            { 
                strStatusUp = statusUp;
            }

            if(!string.IsNullOrEmpty(statusDown))
            {
                strStatusDown = statusDown;
            }

            // The sound pack is looked up as "Hunter" plus the factor name and may be null, which
            // is checked before it is played.
            this.sePack = Rpg.Battle.Data.SEBaseData.Instance.GetSEPack("Hunter" + strFactor);
        }

        /// <summary>
        /// Builds a key from the factor name and the battler Id, so the same factor on different
        /// hunters does not cancel each other's sounds. For example, Id 2 gives "&lt;factor&gt;_2".
        /// </summary>
        string GetCancelKey(Battler battler)
        {
            return string.Format("{0}_{1}", strFactor, battler.Id);
        }

        protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
        {
            // FactorInfo is a class, so zeroing effectValue here also changes the entry held by
            // BuffStatusSet.
            var info = (BuffStatusSet<Hunter.BuffStatusFactor>.FactorInfo)param;
            info.effectValue = 0;
            battleMaster.Effector.CancelDelayAction(GetCancelKey(battler));
        }

        protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
        {
            var info = (BuffStatusSet<Hunter.BuffStatusFactor>.FactorInfo)param;

            // A zero effect value applies the buff silently, with no up or down text.
            if(info.effectValue != 0)
            {
                var hunter = battler.Cast<Hunter>();
                if (info.status)
                    hunter.View.StatusUp = statusName + strStatusUp;
                else
                    hunter.View.StatusDown = statusName + strStatusDown;
            }

            string cancelKey = GetCancelKey(battler);

            // Cancelling first leaves at most one pending action under this key before the new
            // sound is queued.
            battleMaster.Effector.CancelDelayAction(cancelKey);

            if (sePack != null)
            {
                battleMaster.Effector.PlaySEWithCancelKey(sePack, cancelKey);
            }
        }

        /// <summary>
        /// Returns false once effectTime reaches zero or below. For example, 0.5 with a delta of
        /// 0.016 leaves 0.484 and returns true, while an effectTime of 0 returns false on the first
        /// call.
        /// </summary>
        protected override bool OnActive(BattleMaster battleMaster, Battler battler, object param)
        {
            var factorInfo = (BuffStatusSet<Hunter.BuffStatusFactor>.FactorInfo)param;
            factorInfo.effectTime -= Time.deltaTime;
            return (factorInfo.effectTime > 0f);
        }
    }

    public class HunterBuffSpeed : HunterBuffStatus
    {
        public HunterBuffSpeed(Hunter.BuffStatusFactor factor, string statusName = null)
            : base(factor, statusName)
        {
        }


        protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
        {
            base.OnInactivate(battleMaster, battler, param);
            var hunter = battler.Cast<Hunter>();
            // Sets the flag on loss as well as on gain, so speed is recalculated both ways.
            hunter.Status.NowActionPolicy |= HunterStatus.ActionPolicy.UpdateSpeed;
        }

        protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
        {
            base.OnActivate(battleMaster, battler, param);
            var hunter = battler.Cast<Hunter>();
            hunter.Status.NowActionPolicy |= HunterStatus.ActionPolicy.UpdateSpeed;
        }
    }



    /// <summary>
    /// Monster version of the same behaviour. Its cancel key is the factor name alone, so it is
    /// shared by every monster with that factor.
    /// </summary>
    public class MonsterBuffStatus : AlterBehaviour<Monster.BuffStatusFactor>
    {
        string statusName;
        string cancelKey;
        Rpg.Battle.Data.SEPack sePack;

        protected string strStatusUp = SysTextData.GetText("battle_msg_status_up");
        protected string strStatusDown = SysTextData.GetText("battle_msg_status_down");

        public MonsterBuffStatus(Monster.BuffStatusFactor factor, string statusName = null)
            : base(factor, false)
        {
            this.statusName = string.IsNullOrEmpty(statusName) ? factor.ToString() : statusName;
            this.cancelKey = factor.ToString();
            this.sePack = Rpg.Battle.Data.SEBaseData.Instance.GetSEPack("Monster" + cancelKey);
        }

        protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
        {
            var info = (BuffStatusSet<Monster.BuffStatusFactor>.FactorInfo)param;
            info.effectValue = 0;
            battleMaster.Effector.CancelDelayAction(cancelKey);
        }

        protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
        {
            var info = (BuffStatusSet<Monster.BuffStatusFactor>.FactorInfo)param;

            if(info.effectValue != 0)
            {
                var monster = battler.Cast<Monster>();
                if (info.status)
                    monster.View.StatusUp = statusName + strStatusUp;
                else
                    monster.View.StatusDown = statusName + strStatusDown;
                
                // A visible monster buff or debuff also sets OrderChange on the monster's action
                // policy.
                monster.Status.NowActionPolicy |= MonsterStatus.ActionPolicy.OrderChange;
            }

            battleMaster.Effector.CancelDelayAction(cancelKey);

            if (sePack != null)
            {
                battleMaster.Effector.PlaySEWithCancelKey(sePack, cancelKey);
            }
        }

        protected override bool OnActive(BattleMaster battleMaster, Battler battler, object param)
        {
            var factorInfo = (BuffStatusSet<Monster.BuffStatusFactor>.FactorInfo)param;
            factorInfo.effectTime -= Time.deltaTime;
            return (factorInfo.effectTime > 0f);
        }
    }

    public class MonsterBuffSpeed : MonsterBuffStatus
    {
        public MonsterBuffSpeed(Monster.BuffStatusFactor factor, string statusName = null)
            : base(factor, statusName)
        {
        }


        protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
        {
            base.OnInactivate(battleMaster, battler, param);
            var monster = battler.Cast<Monster>();
            monster.Status.NowActionPolicy |= MonsterStatus.ActionPolicy.UpdateSpeed;
        }

        protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
        {
            base.OnActivate(battleMaster, battler, param);
            var monster = battler.Cast<Monster>();
            monster.Status.NowActionPolicy |= MonsterStatus.ActionPolicy.UpdateSpeed;
        }
    }
}
