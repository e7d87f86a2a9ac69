/*
 * Implements a hunter shield that absorbs a fixed number of hits and drives a looping effect whose
 * model and material detail shrink as the hits are used up. Activation plays a start effect,
 * clears any earlier loop under a per-battler cancel key, then spawns the loop and a start sound.
 * Message 0 counts a hit, and messages 1 and 2 show and hide the loop. The hit counter and limit
 * are shared: OnUpdateCheck can replace the limit, and OnActive reports whether any hits remain.
 * Inactivation plays an end effect and tears down the loop.
 */
using System;
using UnityEngine;

using Rpg;
using Rpg.Battle.Data;

namespace Rpg.Battle.ConditionFlag
{
	///------------------------------------
	/// <summary>
	/// アイテム使用保護
	/// </summary>
	public class HunterConditionAllShield : AlterBehaviour<Hunter.ConditionFlagFactor>
	{
		private string strFactor;

		private EffectPack pack;
		private EffectPack stPack;
		private EffectPack edPack;
		private EffectPack swPack;
		private EffectPack coPack;

		private SEPack sePack;

		private long	count			= 0;						///< カウント
		private long	damage			= 0;						///< ダメージ
		private long	limitCount		= 0;						///< カウント
		private long	limitDamage		= 0;						///< ダメージ
		private BattleEffectBaseNode node;							///< エフェクトノード

		private BattleEffectModelLOD modelLOD;						///< LODオブジェクト
		private BattleEffectMaterialLOD materialLOD;				///< マテリアルLOD
		private GameObject nowLOD;									///< 現在のLOD
		private Material nowMatLOD;									///< 現在のLOD用のマテリアル

		///------------------------------------
		public HunterConditionAllShield() : base(Hunter.ConditionFlagFactor.ConditionAllShield, false)
		{
			strFactor = Hunter.ConditionFlagFactor.ConditionAllShield.ToString();
			var baseData = HunterBaseData.Instance;
			this.pack = baseData.GetEffectPack("HUN_CURE_SHIELD_LP");
			this.stPack = baseData.GetEffectPack("HUN_CURE_SHIELD_ST");
			this.edPack = baseData.GetEffectPack("HUN_CURE_SHIELD_ED");
			this.swPack = baseData.GetEffectPack("HUN_CURE_SHIELD_SW");
			this.coPack = baseData.GetEffectPack("HUN_CURE_SHIELD_CO");

			sePack = SEBaseData.Instance.GetSEPack( @"Hunter" + strFactor );
		}


		///------------------------------------
		private string GetCancelKey(Battler battler)
		{
			// Joins the factor name and battler id, e.g. ConditionAllShield_7, so that this
			// shield's loop, delayed actions and sound on one battler are cancelled together.
			return string.Format("{0}_{1}", strFactor, battler.Id);
		}
		///------------------------------------
		/// <summary>
		/// LODの更新
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		private void UpdateLOD(BattleMaster battleMaster, Hunter hunter, bool onDamage = false)
		{
			if ( modelLOD != null ){
				// The rate is the percentage of hits still left: with limitCount 5 and count 2, (5
				// - 2) * 100 / 5 = 60.
				int rate = (int)((limitCount - count) * 100 / limitCount);
				GameObject ret = modelLOD.SetLOD(rate);

				// The switch effect plays only when the chosen model changes and the call came
				// from a hit. The material lookup is then refreshed from the new model, or dropped
				// if no model was chosen.
				if (nowLOD != ret) {
					if( onDamage ){ hunter.CreateEffect (battleMaster, swPack); }
					nowLOD = ret;

					materialLOD = (nowLOD != null) ? nowLOD.GetComponent<BattleEffectMaterialLOD>() : null;
				}
				
				if ( materialLOD != null ) {
					long tmp = (limitCount - count) * 100 / limitCount;
					// Same percentage, but computed in long and clamped to int.MaxValue before the
					// narrowing cast.
					rate = (tmp > int.MaxValue ) ? int.MaxValue : (int)tmp;
					
					Material ret2 = materialLOD.SetLOD (rate);
					if( nowMatLOD != ret2 ){
						if (onDamage) {
							hunter.CreateEffect (battleMaster, coPack);
						}
						nowMatLOD = ret2;
					}
				}
			}
		}
		///------------------------------------
		/// <summary>
		/// エフェクト消去処理
		/// </summary>
		/// <param name="effector">Effector.</param>
		/// <param name="cancelKey">Cancel key.</param>
		private void ClearEffect(BattleEffector effector, string cancelKey)
		{
			if (node != null) {
				// A BattleEffectNode fades out and any other node is purged at once. All LOD
				// references are then cleared, so the next loop starts its comparisons from
				// nothing.
				if (node is BattleEffectNode) {
					((BattleEffectNode)node).FadeOut ();
				}
				else {
					node.Purge ();
				}

				node = null;
				modelLOD = null;
				materialLOD = null;
				nowLOD = null;
				nowMatLOD = null;
			}

			// Runs even when no node exists yet, so delayed actions already queued under the key
			// are cancelled as well.
			effector.CancelDelayAction(cancelKey);
		}


		///------------------------------------
		protected override void OnReceiveMessage(BattleMaster battleMaster, Battler battler, Int32 message, Int32 param, object option)
		{
			// The Int32 overload widens its arguments and forwards them, so both entry points
			// share the handling below.
			OnReceiveMessage4LongValue (battleMaster, battler, message, param, option);
		}
		protected override void OnReceiveMessage4LongValue(BattleMaster battleMaster, Battler battler, Int64 message, Int64 param, object option)
		{
			Hunter hunter = battler.Cast<Hunter>();

			switch (message)
			{
				case 0:	// ダメージを受けた
				{
					// Each hit uses one charge whatever its damage. UpdateLOD then shrinks the
					// effect and may play the switch or collapse effect.
					count += 1;
					UpdateLOD(battleMaster, hunter, true);
					DRAROTEC.SysDebug.Log( string.Format("HunterConditionAllShield count:{0} limitCount:{1}", count, limitCount));
					break;
				}
				case 1:	// 射撃のエフェクトが何かしら出た時に表示をon
				{
					if (node != null) {
						node.Show (true);
					}
					break;
				}
				case 2:	// 射撃のエフェクトが消えた時に表示をoff
				{
					if (node != null) {
						node.Show (false);
					}
					break;
				}
			}
		}
		protected override void OnUpdateCheck(BattleMaster battleMaster, Battler battler, object param)
		{
			var info = (ConditionFlagSet<Hunter.ConditionFlagFactor>.FactorInfo)param;

			if (Check) {
				// While the shield is active, a new grant replaces the current one only if it
				// gives more hits than remain. Example: with limit 3 and count 2, one hit remains;
				// an effectValue of 2 resets count to 0 and sets the limit to 2, while an
				// effectValue of 1 is ignored.
				if (info.effectValue > (this.limitCount - this.count)) {
					this.count = 0;
					this.limitCount = info.effectValue;
				}
			}
		}

		protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
		{
			Hunter hunter = battler.Cast<Hunter>();

			hunter.CreateEffect(battleMaster, edPack);

			var cancelKey = GetCancelKey (battler);
			ClearEffect (battleMaster.Effector, cancelKey);
		}
		protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
		{
			var hunter = battler.Cast<Hunter>();

			hunter.CreateEffect(battleMaster, stPack);
			
			var cancelKey = this.GetCancelKey(battler);
			// Clearing first keeps repeated activations from stacking loop effects on the same
			// battler.
			this.ClearEffect(battleMaster.Effector, cancelKey);
			if (this.pack != null) {
				// The node is only available inside this callback. UpdateLOD is called without
				// onDamage, so choosing the first LOD spawns no switch or collapse effect.
				hunter.CreateEffectWithCancelKey(battleMaster, this.pack, cancelKey, (nodes) => {
					this.node = nodes.Bundle();
					this.node.Show(true);
					this.modelLOD = this.node.GetComponent<BattleEffectModelLOD>();
					this.UpdateLOD(battleMaster, hunter);
				}, null);
			}

			if( sePack != null ){
				battleMaster.Effector.PlaySEWithCancelKey(sePack, cancelKey);
			}
		}
		protected override bool OnActive(BattleMaster battleMaster, Battler battler, object param)
		{
			// True while fewer hits have been counted than the limit; with a limit of 0 it is
			// false at once.
			return this.count < this.limitCount;
		}
	}
}
