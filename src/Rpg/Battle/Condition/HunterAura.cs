/*
 * Base for timed aura conditions that also end once accumulated damage reaches a limit. Each
 * message received adds a scaled amount to damage. When base.Check is true, OnUpdateCheckSelf
 * resets that total and caches the limit from optionValue together with reciprocals of time and
 * limit. OnActiveSelf drives the time and capacity gauges. Subclasses supply the name, message
 * format and start and end effect packs.
 */
using Rpg.Battle.Data;
using UnityEngine;


namespace Rpg.Battle.Condition
{
    public class HunterAura : HunterBase
    {
        protected string auraName;

        protected string message;

        protected EffectPack stPack;

        protected EffectPack edPack;

        protected long damage;

        protected long limitDamage;

        protected float timeRecp;

        protected float limitRecp;

        public long Damage
        {
            get
            {
                return this.damage;
            }
        }

        public HunterAura(Hunter.ConditionFactor factor, bool isOnlyDirty = false, string effectId = null) : base(factor, isOnlyDirty, effectId)
        {
        }

        protected override void OnReceiveMessage(BattleMaster battleMaster, Battler battler, int message, int value, object param)
        {
            this.OnReceiveMessage4LongValue(battleMaster, battler, (long)message, (long)value, param);
        }

        protected override void OnReceiveMessage4LongValue(BattleMaster battleMaster, Battler battler, long message, long value, object param)
        {
            // Scales by a percent bonus: message 200 with value 50 adds 200 * 150 / 100 = 300, and
            // integer division truncates.
            long num = message * (100L + value) / 100L;
            this.damage += num;
        }

        protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
        {
            if (base.Check)
            {
                this.damage = 0L;
                this.limitDamage = info.optionValue;
                // The reciprocals turn the gauges into fractions of the starting values; a zero
                // time or limit gives 0 rather than a division by zero.
                this.timeRecp = ((info.effectTime != 0f) ? (1f / info.effectTime) : 0f);
                this.limitRecp = ((this.limitDamage != 0L) ? (1f / (float)this.limitDamage) : 0f);
            }
        }

        protected override void OnInactivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
        {
            hunter.View.ShowAura(false, false);
            hunter.CreateEffect(battleMaster, this.edPack, null, null);
        }

        protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
        {
            BattleRules instance = BattleRules.Instance;
            // The owner always sees the aura; for other hunters it shows only when
            // dispHunterAura2DLevel is below 1, and the status text only below 2.
            if (hunter.Status.IsMyOwn || instance.dispHunterAura2DLevel < 1)
            {
                hunter.View.ShowAura(true, true);
            }
            hunter.CreateEffect(battleMaster, this.stPack, null, null);
            hunter.View.AuraName = this.auraName;
            if (hunter.Status.IsMyOwn || instance.dispHunterAura2DLevel < 2)
            {
                hunter.View.DispAuraStatus(string.Format(this.message, info.effectValue));
            }
        }

        protected override bool OnActiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
        {
            if (info.effectTime > 0f && this.damage < this.limitDamage)
            {
                // HunterBase.OnActive has already subtracted this frame: a 10 s aura after 4 s
                // shows 0.6, and 250 damage against a 1000 limit shows 0.75.
                hunter.View.TimeGauge = info.effectTime * this.timeRecp;
                hunter.View.AuraGauge = (float)(this.limitDamage - this.damage) * this.limitRecp;
                return true;
            }
            // Zeroing the time makes HunterBase.OnActive return false too, ending the aura; a
            // limit of 0 ends it on the first frame.
            info.effectTime = 0f;
            return false;
        }
    }
}
