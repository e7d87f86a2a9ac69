/*
 * Drives a guard monster's child unit, made of an animated effect node and a floating damage view,
 * and ties it to the monster's damage count. Activation resets that count and takes the node from
 * the factor's extra parameter. Each message plays a damage animation and shows the message as
 * damage text. OnActive keeps the idle loop running and holds while the count is below the effect
 * value. Inactivation plays a death animation, and OnInactive waits for it to finish before
 * purging the node.
 */
using System;
using UnityEngine;

using Rpg;
using Rpg.Battle.Data;

namespace Rpg.Battle.ConditionFlag
{
	///------------------------------------
	/// <summary>
	/// 子機の護衛
	/// </summary>
	public class MonsterChildGuard : AlterBehaviour<Monster.ConditionFlagFactor>
	{
		private BattleEffectNode		effectNode;						///< エフェクトノード
		private EffectPack				effDamage;
		private EffectPack				effDead;

		private MonsterSubView subView = null;

		public MonsterChildGuard() : base(Monster.ConditionFlagFactor.Substitute, false)
		{
			var baseData = MonsterBaseData.Instance;
			this.effDamage = baseData.GetEffectPack("GDRG00_MO_1160000_DMG_RA");
			this.effDead = baseData.GetEffectPack("GDRG00_MO_1160000_DEAD_RA");

			if (subView == null) {
				// Builds the damage view once here from the MonsterSub field prefab, placed at the
				// origin, and keeps it for reuse.
				string strSubPrefab = BattleResources.FieldModelPath("MonsterSub");
				GameObject go = DRAROTEC.SysUIPanelManager.Instantiate3d
					(DRAROTEC.SysUIPanelId.Main, BattleResources.GetPrefab (strSubPrefab), new Vector3(0.0f, 0.0f, 0.0f));
				subView = go.GetComponent<MonsterSubView>();
			}
		}

		protected override void OnReceiveMessage(BattleMaster battleMaster, Battler battler, Int32 message, Int32 value, object param)
		{
			OnReceiveMessage4LongValue (battleMaster, battler, message, value, param);
		}
		protected override void OnReceiveMessage4LongValue(BattleMaster battleMaster, Battler battler, Int64 message, Int64 value, object param)
		{
			if (effectNode != null) {
				if (effectNode.Animations.Length > 0) {
					effectNode.Animations [0].Play ("mo_1160000_damage");
					// Any message counts as a hit. The animation and damage effect run only when
					// the node has at least one animation.
					battler.Cast<Monster> ().CreateEffect (battleMaster, this.effDamage);
				}
			}

			// OnInactivate destroys the view, so it is rebuilt here if the guard takes damage
			// again.
			if (subView == null) {
				string strSubPrefab = BattleResources.FieldModelPath("MonsterSub");
				GameObject go = DRAROTEC.SysUIPanelManager.Instantiate3d
					(DRAROTEC.SysUIPanelId.Main, BattleResources.GetPrefab (strSubPrefab), new Vector3(0.0f, 0.0f, 0.0f));
				subView = go.GetComponent<MonsterSubView>();
			}

			if( subView != null ){
				subView.gameObject.SetActive( true );
				subView.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

				// The message value itself, not the value argument, becomes the displayed damage
				// text.
				string strMes = message.ToString();
				subView.DispDamage( "damage_normal", strMes );
			}
		}

		protected override void OnInactivate (BattleMaster battleMaster, Battler battler, object param)
		{
			if (effectNode != null) {
				if (effectNode.Animations.Length > 0) {
					effectNode.Animations [0].Play ("mo_1160000_dead");
					battler.Cast<Monster> ().CreateEffect (battleMaster, this.effDead);
				}
			}
			if (subView != null) {
				// Destroyed after one second. Clearing the field lets a later message rebuild the
				// view.
				GameObject.Destroy(subView.gameObject, 1.0f);
				subView = null;
			}
		}

		protected override bool OnInactive (BattleMaster battleMaster, Battler battler, object param)
		{
			if (effectNode != null) {
				if (effectNode.Animations.Length > 0) {
					// While the death animation is playing, the method returns early without
					// purging; once it stops, the node is purged.
					if ( effectNode.Animations[0].isPlaying ){
						// Wait
						return false;
					}
				}

				effectNode.Purge();
				effectNode = null;
			}

			// Both paths return false.
			return false;
		}

		protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
		{
			ConditionFlagSet<Monster.ConditionFlagFactor>.FactorInfo info = (ConditionFlagSet<Monster.ConditionFlagFactor>.FactorInfo)param;

			Monster monster = battler.Cast<Monster>();
			MonsterCommonStatus commonStatus = monster.Status.CommonStatus;
			// ダメージカウントを0にリセット
			commonStatus.DamageCount = 0;

			// 古いエフェクトを一旦消す処理
			if (effectNode != null) {
				effectNode.Purge();
				effectNode = null;
			}

			// An extra parameter that is not a BattleEffectNode becomes null through the as cast,
			// which leaves the guard without visuals.
			effectNode = info.extraParam as BattleEffectNode;
			if (effectNode != null) {
				if (effectNode.Animations.Length > 0) {
					effectNode.Animations [0].Play ("mo_1160000_idle");
				}
			}
		}

		protected override bool OnActive(BattleMaster battleMaster, Battler battler, object param)
		{
			ConditionFlagSet<Monster.ConditionFlagFactor>.FactorInfo info = (ConditionFlagSet<Monster.ConditionFlagFactor>.FactorInfo)param;

			// 子機が死んだら、次に復活した時に自動で元に戻す処理
			if (effectNode != null) {
				if (effectNode.Animations.Length > 0) {
					// Restarts the idle animation whenever nothing is playing, e.g. after a damage
					// animation ends.
					if (!effectNode.Animations[0].isPlaying) {
						effectNode.Animations[0].Play ("mo_1160000_idle");
					}
				}
			}

			Monster monster = battler.Cast<Monster>();
			MonsterCommonStatus commonStatus = monster.Status.CommonStatus;
			// With effectValue 3, the guard holds through damage counts 0, 1 and 2 and drops at 3.
			return commonStatus.DamageCount < info.effectValue;
		}
	}
}
