/*
 * Adapts the generic AlterBehaviour callbacks to Hunter-typed virtual hooks, casting the battler
 * to Hunter and the parameter to FactorInfo before calling the matching Self-suffixed hook. Around
 * those hooks it owns the condition's effect node and sound. Activation clears any earlier node
 * and pending delayed actions, then starts the effect pack and sound under a cancel key, and
 * inactivation clears them again. OnActive also counts effectTime down each frame.
 */
using Rpg.Battle.Data;
using DRAROTEC;
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class HunterBase : AlterBehaviour<Hunter.ConditionFactor>
	{
		private string strFactor;

		private EffectPack pack;

		private SEPack sePack;

		protected BattleEffectBaseNode node;

		public HunterBase(Hunter.ConditionFactor factor, bool isOnlyDirty = false, string effectId = null) : base(factor, isOnlyDirty)
		{
			this.strFactor = factor.ToString();
			if (!string.IsNullOrEmpty(effectId))
			{
				this.pack = HunterBaseData.Instance.GetEffectPack(effectId);
			}
			// The sound is looked up by name, so factor Bleed gives HunterBleed.
			this.sePack = SEBaseData.Instance.GetSEPack("Hunter" + this.strFactor);
		}

		private string GetCancelKey(Battler battler)
		{
			// One key per factor and battler, e.g. Bleed_3, so cancelling touches only this
			// condition's delayed actions on that hunter.
			return string.Format("{0}_{1}", this.strFactor, battler.Id);
		}

		protected override void OnUpdateCheck(BattleMaster battleMaster, Battler battler, object param)
		{
			this.OnUpdateCheckSelf(battleMaster, battler.Cast<Hunter>(), (ConditionSet<Hunter.ConditionFactor>.FactorInfo)param);
		}

		protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
		{
			ConditionSet<Hunter.ConditionFactor>.FactorInfo factorInfo = (ConditionSet<Hunter.ConditionFactor>.FactorInfo)param;
			// Both values are cleared before OnInactivateSelf runs, so subclasses see 0 there.
			factorInfo.effectValue = 0L;
			factorInfo.optionValue = 0L;
			this.OnInactivateSelf(battleMaster, battler.Cast<Hunter>(), factorInfo);
			if (this.node != null)
			{
				// A node that supports it fades out; any other node is purged at once.
				if (this.node is BattleEffectNode)
				{
					((BattleEffectNode)this.node).FadeOut();
				}
				else
				{
					this.node.Purge();
				}
				this.node = null;
			}
			battleMaster.Effector.CancelDelayAction(this.GetCancelKey(battler));
		}

		protected override bool OnInactive(BattleMaster battleMaster, Battler battler, object param)
		{
			return this.OnInactiveSelf(battleMaster, battler.Cast<Hunter>(), (ConditionSet<Hunter.ConditionFactor>.FactorInfo)param);
		}

		protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
		{
			this.OnActivateSelf(battleMaster, battler.Cast<Hunter>(), (ConditionSet<Hunter.ConditionFactor>.FactorInfo)param);
			if (this.node != null)
			{
				if (this.node is BattleEffectNode)
				{
					((BattleEffectNode)this.node).FadeOut();
				}
				else
				{
					this.node.Purge();
				}
				this.node = null;
			}
			string cancelKey = this.GetCancelKey(battler);
			battleMaster.Effector.CancelDelayAction(cancelKey);
			if (this.pack != null)
			{
				SysDebug.Log(string.Format("Hunter {0} : {1}", battler.Id, this.pack.name), new object[0]);
				// node is filled from this callback with the bundled nodes, not by the call
				// itself.
				battler.Cast<Hunter>().CreateEffectWithCancelKey(battleMaster, this.pack, cancelKey, delegate(BattleEffectNode[] nodes)
				{
					this.node = nodes.Bundle();
				}, null);
			}
			if (this.sePack != null)
			{
				battleMaster.Effector.PlaySEWithCancelKey(this.sePack, cancelKey);
			}
		}

		protected override bool OnActive(BattleMaster battleMaster, Battler battler, object param)
		{
			ConditionSet<Hunter.ConditionFactor>.FactorInfo factorInfo = (ConditionSet<Hunter.ConditionFactor>.FactorInfo)param;
			// A time that is zero or less is not decremented, so such a condition stays active
			// only while OnActiveSelf returns true.
			if (factorInfo.effectTime > 0f)
			{
				factorInfo.effectTime -= Time.deltaTime;
			}
			// With 0.01 s left and a 0.016 s frame the time drops to -0.006, so the condition ends
			// unless OnActiveSelf returns true.
			return this.OnActiveSelf(battleMaster, battler.Cast<Hunter>(), factorInfo) || factorInfo.effectTime > 0f;
		}

		protected virtual void OnUpdateCheckSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
		}

		protected virtual void OnInactivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
		}

		protected virtual bool OnInactiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			return false;
		}

		protected virtual void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
		}

		protected virtual bool OnActiveSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			return false;
		}
	}
}
