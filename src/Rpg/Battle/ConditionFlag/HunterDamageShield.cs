/*
 * Implements a hunter shield that holds until either a hit count or a total amount of damage is
 * used up, with a looping effect whose detail follows what remains. Activation plays a start
 * effect, clears any earlier loop under a per-battler cancel key, and spawns the loop and a sound.
 * Message 0 adds a hit and its damage, and messages 1 and 2 show and hide the loop. OnUpdateCheck
 * may replace both limits with a stronger grant, and OnActive reports the shield as holding only
 * while both budgets remain.
 */
using System;
using UnityEngine;

using Rpg;
using Rpg.Battle.Data;

namespace Rpg.Battle.ConditionFlag
{
	///------------------------------------
	/// <summary>
	/// ダメージ保護
	/// </summary>
	public class HunterDamageShield : AlterBehaviour<Hunter.ConditionFlagFactor>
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
		public HunterDamageShield() : base(Hunter.ConditionFlagFactor.DamageShield, false)
		{
			strFactor = Hunter.ConditionFlagFactor.DamageShield.ToString();
			var baseData = HunterBaseData.Instance;
			this.pack = baseData.GetEffectPack("HUN_DAMAGE_SHIELD_LP");
			this.stPack = baseData.GetEffectPack("HUN_DAMAGE_SHIELD_ST");
			this.edPack = baseData.GetEffectPack("HUN_DAMAGE_SHIELD_ED");
			this.swPack = baseData.GetEffectPack("HUN_DAMAGE_SHIELD_SW");
			this.coPack = baseData.GetEffectPack("HUN_DAMAGE_SHIELD_CO");

			sePack = SEBaseData.Instance.GetSEPack( @"Hunter" + strFactor );
		}


		///------------------------------------
		public Int64 Damage
		{
			// Damage taken since the current limits were set; it is reset to 0 whenever
			// OnUpdateCheck adopts new limits.
			get{ return damage; }
		}

		///------------------------------------
		private string GetCancelKey(Battler battler)
		{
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
				// damage優先なのでそっち
				int rate = (int)((limitDamage - damage) * 100 / limitDamage);
				GameObject ret = modelLOD.SetLOD(rate);

				if (nowLOD != ret) {
					// The switch effect plays only when the chosen model changes during a hit, not
					// on the first update made from activation.
					if( onDamage ){ hunter.CreateEffect (battleMaster, swPack); }
					nowLOD = ret;

					materialLOD = (nowLOD != null) ? nowLOD.GetComponent<BattleEffectMaterialLOD>() : null;
				}
				
				if ( materialLOD != null ) {
					// The material LOD follows the hit budget instead: with limitCount 4 and count
					// 1, it gets (4 - 1) * 100 / 4 = 75.
					long tmp = (limitCount - count) * 100 / limitCount;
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

			// Runs even when no node exists yet, so actions queued under the key are cancelled as
			// well.
			effector.CancelDelayAction(cancelKey);
		}


		///------------------------------------
		protected override void OnReceiveMessage(BattleMaster battleMaster, Battler battler, Int32 message, Int32 param, object option)
		{
			OnReceiveMessage4LongValue (battleMaster, battler, message, param, option);
		}
		protected override void OnReceiveMessage4LongValue(BattleMaster battleMaster, Battler battler, Int64 message, Int64 param, object option)
		{
			Hunter hunter = battler.Cast<Hunter>();

			switch (message)
			{
				case 0:	// ダメージを受けた
				{
					count		+= 1;
					// param carries the damage of this hit. Both count and damage advance before
					// the LOD is updated.
					damage		+= param;
					UpdateLOD(battleMaster, hunter, true);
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
				// While the shield is active, new limits are adopted in three cases: the current
				// damage already exceeds its limit, the grant gives more hits than remain, or it
				// gives the same hits but more damage room. Example: limits of 3 hits and 500
				// damage, with count 1 and damage 200, leave 2 hits and 300 damage. A grant of 2
				// hits and 400 damage resets both counters and installs 2 and 400.
				if (this.damage > this.limitDamage ||
				    info.effectValue > (this.limitCount - this.count) ||
					(info.effectValue == (this.limitCount - this.count) && info.optionValue > (this.limitDamage - this.damage))
				) {
					this.count = 0;
					this.damage = 0;
					this.limitCount = info.effectValue;
					this.limitDamage = info.optionValue;
				}
			}
		}
		protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
		{
			Hunter hunter = battler.Cast<Hunter>();

			hunter.CreateEffect (battleMaster, edPack);

			var cancelKey = GetCancelKey (battler);
			ClearEffect (battleMaster.Effector, cancelKey);
		}
		protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
		{
			Hunter hunter = battler.Cast<Hunter>();

			hunter.CreateEffect (battleMaster, stPack);

			var cancelKey = GetCancelKey(battler);
			// Clearing first keeps repeated activations from stacking loop effects on the same
			// battler.
			ClearEffect(battleMaster.Effector, cancelKey);
			if (pack != null) {
				hunter.CreateEffectWithCancelKey(battleMaster, pack, cancelKey, (nodes) => {
					node = nodes.Bundle();
					node.Show (true);
					modelLOD = node.GetComponent<BattleEffectModelLOD>();
					// Called without onDamage, so the first LOD choice spawns no switch or
					// collapse effect.
					UpdateLOD (battleMaster, hunter);
				}, null);
			}

			if( sePack != null ){
				battleMaster.Effector.PlaySEWithCancelKey(sePack, cancelKey);
			}
		}
		protected override bool OnActive(BattleMaster battleMaster, Battler battler, object param)
		{
			// Either budget running out ends the shield: this turns false once count reaches
			// limitCount or damage reaches limitDamage.
			return (count < limitCount) && (damage < limitDamage);
		}
	}
}
