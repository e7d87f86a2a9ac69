using UnityEngine;
using System.Linq;
using Rpg.Battle.Data;
using System;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 状態異常アクティビティ用基底クラス.
	/// </summary>
	public class MonsterBase : AlterBehaviour<Monster.ConditionFactor>
	{
		/// <summary>ファクター.</summary>
		private string strFactor;

		/// <summary>演出パック.</summary>
		private EffectPack pack;

		/// <summary>SEパック.</summary>
		private SEPack sePack;

		/// <summary>演出の再生結果.</summary>
		private BattleEffectBaseNode node;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="factor">状態異常ファクター.</param>
		/// <param name="isOnlyDirty">重複不可能か.</param>
		/// <param name="effectId">演出ID.</param>
		public MonsterBase(Monster.ConditionFactor factor, bool isOnlyDirty = false, string effectId = null)
			: base(factor, isOnlyDirty)
		{
			// The factor name is cached because it builds both the sound name and the cancel key.
			this.strFactor = factor.ToString();

			// A null or empty id leaves pack null, so no effect is shown. The break-passive
			// conditions pass an empty string.
			if (!string.IsNullOrEmpty(effectId))
			{
				this.pack = MonsterBaseData.Instance.GetEffectPack(effectId);
			}

			// The sound pack is looked up by "Monster" plus the factor name. A null result means
			// no sound is played.
			this.sePack = SEBaseData.Instance.GetSEPack("Monster" + this.strFactor);
		}

		/// <summary>
		/// 中断キーを生成する.
		/// </summary>
		/// <param name="battler">モンスター.</param>
		/// <returns>中断キー.</returns>
		private string GetCancelKey(Battler battler)
		{
			// Example format: factor name, underscore, battler id.
			return string.Format("{0}_{1}", this.strFactor, battler.Id);
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="battler">対象.</param>
		/// <param name="param">パラメータ.</param>
		protected override void OnUpdateCheck(BattleMaster battleMaster, Battler battler, object param)
		{
			this.OnUpdateCheckSelf(battleMaster, battler.Cast<Monster>(), (ConditionSet<Monster.ConditionFactor>.FactorInfo)param);
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="battler">対象.</param>
		/// <param name="param">パラメータ.</param>
		protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
		{
			ConditionSet<Monster.ConditionFactor>.FactorInfo info = (ConditionSet<Monster.ConditionFactor>.FactorInfo)param;
			// The values are cleared before the subclass hook runs, so OnInactivateSelf always
			// sees zero effect and option values.
			info.effectValue = 0L;
			info.optionValue = 0L;
			Monster monster = battler.Cast<Monster>();

			this.OnInactivateSelf(battleMaster, monster, info);

			// A BattleEffectNode fades out, and any other node is purged immediately. Either way
			// the reference is dropped so it is not cleared twice.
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

			// Cancelling by key also stops effects or sounds still waiting to start, so they
			// cannot appear after the condition has ended.
			battleMaster.Effector.CancelDelayAction(this.GetCancelKey(battler));
		}

		/// <summary>
		/// 失効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="battler">対象.</param>
		/// <param name="param">パラメータ.</param>
		/// <returns>失効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected override bool OnInactive(BattleMaster battleMaster, Battler battler, object param)
		{
			return this.OnInactiveSelf(battleMaster, battler.Cast<Monster>(), (ConditionSet<Monster.ConditionFactor>.FactorInfo)param);
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="battler">対象.</param>
		/// <param name="param">パラメータ.</param>
		protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
		{
			Monster monster = battler.Cast<Monster>();
			// Every activation flags an order change and raises the shared affected-condition
			// count, including reactivations.
			monster.Status.NowActionPolicy |= MonsterStatus.ActionPolicy.OrderChange;
			battleMaster.MonsterCommon.AffectConditionNum ++;

			this.OnActivateSelf(battleMaster, monster, (ConditionSet<Monster.ConditionFactor>.FactorInfo)param);

			// On reactivation the previous effect is removed before a new one is created, so
			// effects do not stack on the same monster.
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

			// The key combines the factor name and battler id. Each monster and condition pair
			// therefore cancels only its own pending actions.
			var cancelKey = this.GetCancelKey(battler);
			battleMaster.Effector.CancelDelayAction(cancelKey);

			if (this.pack != null)
			{
				battler.Cast<Monster>().CreateEffectWithCancelKey(
					battleMaster,
					this.pack,
					cancelKey,
					(nodes) =>
					{
						// The node is stored only when the effect creation finishes. Cancelling
						// the key beforehand keeps an older request from overwriting it.
						this.node = nodes.Bundle();
					}, null);
			}

			if (this.sePack != null)
			{
				battleMaster.Effector.PlaySEWithCancelKey(this.sePack, cancelKey);
			}
		}

		/// <summary>
		/// 発効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="battler">対象.</param>
		/// <param name="param">パラメータ.</param>
		/// <returns>発効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected override bool OnActive(BattleMaster battleMaster, Battler battler, object param)
		{
			ConditionSet<Monster.ConditionFactor>.FactorInfo info = (ConditionSet<Monster.ConditionFactor>.FactorInfo)param;
			// The countdown runs only while the battle is playing and activity is enabled. It
			// stops once effectTime is no longer positive.
			if (battleMaster.IsPlaying && battleMaster.EnableActivity && info.effectTime > 0.0f)
			{
				info.effectTime -= Time.deltaTime;
			}

			// The condition stays active while the subclass asks to continue or while time is
			// left. A subclass that returns false still keeps it active until effectTime reaches
			// zero.
			return this.OnActiveSelf(battleMaster, battler.Cast<Monster>(), info) || info.effectTime > 0.0f;
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected virtual void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected virtual void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
		}

		/// <summary>
		/// 失効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		/// <returns>失効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected virtual bool OnInactiveSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			return false;
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected virtual void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
		}

		/// <summary>
		/// 発効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		/// <returns>継続の場合はtrue、そうでない場合はfalse.</returns>
		protected virtual bool OnActiveSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			return false;
		}
	}

	/// <summary>
	/// 状態異常：拘束.
	/// </summary>
	public class MonsterBind : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBind()
			: base(Monster.ConditionFactor.Bind, true, "CONDITION_BIND")
		{
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// The attribute is reset before the icon is chosen. IsAttributeChanged decides whether
			// any attribute icon remains shown.
			monster.Attribute = 0;
			// Only a living monster is returned to its damaged state and controlled action, so a
			// dead monster's state is left alone.
			if (monster.Status.IsAlive)
			{
				monster.SetState(battleMaster, "OnDamaged");
				monster.SetActivity(battleMaster, "ControlAction");
			}

			monster.View.ShowAttrIcon(monster.IsAttributeChanged ? monster.Attribute : 0);
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// Attribute is set before the icon is shown, because the icon reads it.
			monster.Attribute = 3;
			monster.View.ShowAttrIcon(monster.Attribute);

			monster.SetState(battleMaster, "OnFreeze");
			monster.SetActivity(battleMaster, "IdleAction");
		}
	}

	/// <summary>
	/// 状態異常：出血.
	/// </summary>
	public class MonsterBleed : MonsterBase
	{
		/// <summary>ダメージタイミング用カウント.</summary>
		private float intervalTime;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBleed()
			: base(Monster.ConditionFactor.Bleed, true, "CONDITION_BLEED")
		{
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// When Check is set, the damage timer restarts from zero.
			if (this.Check)
			{
				this.UpdateParam();
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.UpdateParam();
		}

		/// <summary>
		/// 発効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		/// <returns>発効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1.0f)
			{
				battleMaster.JudgeMonsterDamage(monster, DamageType.Thunder, info.effectValue);
				// Subtracting one second keeps the leftover fraction for the next tick.
				this.intervalTime--;
			}

			return false;
		}

		/// <summary>
		/// 計算パラメータの更新.
		/// </summary>
		private void UpdateParam()
		{
			this.intervalTime = 0.0f;
		}
	}

	/// <summary>
	/// 状態異常：盲目.
	/// </summary>
	public class MonsterBlind : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBlind()
			: base(Monster.ConditionFactor.Blind, true, "CONDITION_BLIND")
		{
		}
	}

	/// <summary>
	/// 状態異常：怪光線.
	/// </summary>
	public class MonsterBreakPassive : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="factor">状態異常ファクター.</param>
		public MonsterBreakPassive(Monster.ConditionFactor factor)
			: base(factor, true, string.Empty)
		{
			// -1 marks the id as not yet resolved. Because GetAffectId also returns -1 when
			// nothing matches, the lookup is retried on each check.
			this.AffectID = -1;
		}

		/// <summary>
		/// 効果ID.
		/// </summary>
		private int AffectID { get; set; }

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			if (this.AffectID < 0) {
				this.AffectID = this.GetAffectId(monster);
			}
			// Only a positive id breaks a passive. Zero does nothing and is never looked up again.
			if (this.AffectID > 0) {
				int iconID = monster.PassiveAbility.GetIconID(this.AffectID);
				if (iconID > 0) {
					// The icon is cleared before the passive is broken, then the remaining passive
					// icons are rebuilt between Begin and End.
					RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
				}
				monster.PassiveAbility.BreakPassive(this.AffectID);
				BattleStageInfoView infoView = RpgUIManager.stageInfo;
				infoView.BeginInitializeStatusIcons();
				var iter = monster.PassiveAbility.GetIconInfos();
				while (iter.MoveNext())
				{
					var pair = iter.Current;
					infoView.AddPassiveIcon(pair.Value1, pair.Value2);
				}
				infoView.EndInitializeStatusIcons();
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			if (this.AffectID < 0) {
				this.AffectID = this.GetAffectId(monster);
			}
			// Same steps as the update check, so applying the condition and refreshing it give the
			// same result.
			if (this.AffectID > 0) {
				int iconID = monster.PassiveAbility.GetIconID(this.AffectID);
				if (iconID > 0) {
					RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
				}
				monster.PassiveAbility.BreakPassive(this.AffectID);
				BattleStageInfoView infoView = RpgUIManager.stageInfo;
				infoView.BeginInitializeStatusIcons();
				var iter = monster.PassiveAbility.GetIconInfos();
				while (iter.MoveNext())
				{
					var pair = iter.Current;
					infoView.AddPassiveIcon(pair.Value1, pair.Value2);
				}
				infoView.EndInitializeStatusIcons();
			}
		}

		/// <summary>
		/// 怪光線パッシブ効果IDの取得.
		/// </summary>
		/// <param name="monster">モンスター.</param>
		/// <returns>怪光線パッシブ効果ID.</returns>
		private int GetAffectId(Monster monster)
		{
			// The first key whose value matches this factor is taken. If several match, the choice
			// follows the dictionary's enumeration order.
			var effectIds = PassiveAbilitySet.passiveBreakeDict.Where(a => a.Value == this.Factor).Select(a => a.Key);
			if (effectIds == null || !effectIds.Any())
			{
				return -1;
			}

			return effectIds.First();
		}
	}

	/// <summary>
	/// 状態異常：ギア火力のダメージ低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveBirdGearDamage : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveBirdGearDamage()
			: base(Monster.ConditionFactor.BreakPassiveGearBirdBeastDamageDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(12);
			// An icon id of zero is cleared too; only negative ids are skipped.
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(12);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ハンターの会心率低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveCriticalDown : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveCriticalDown()
			: base(Monster.ConditionFactor.BreakPassiveHunterElementDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(11);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(11);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ギア火力のダメージ低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveDivineBeastGearDamage : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveDivineBeastGearDamage()
			: base(Monster.ConditionFactor.BreakPassiveGearDivineBeastDamageDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(15);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(15);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ギア火力のダメージ低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveDragonGearDamage : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveDragonGearDamage()
			: base(Monster.ConditionFactor.BreakPassiveGearDragonDamageDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(16);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(16);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ギアバーストダメージの破壊.
	/// </summary>
	public class MonsterBreakPassiveGearBurstDamage : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveGearBurstDamage()
			: base(Monster.ConditionFactor.BreakPassiveGearBurstDamageDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(9);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(9);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ハンター_弓のダメージ低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveHunterBowDamageDown : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveHunterBowDamageDown()
			: base(Monster.ConditionFactor.BreakPassiveHunterElementDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(7);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(7);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ハンター_砲のダメージ低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveHunterCannonDamageDown : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveHunterCannonDamageDown()
			: base(Monster.ConditionFactor.BreakPassiveHunterElementDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(8);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(8);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ハンター_剣のダメージ低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveHunterSwordDamageDown : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveHunterSwordDamageDown()
			: base(Monster.ConditionFactor.BreakPassiveHunterElementDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(3);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(3);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ハンター属性のダメージ低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveHunterElementDown : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveHunterElementDown()
			: base(Monster.ConditionFactor.BreakPassiveHunterElementDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(2);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(2);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ハンター攻撃力のダメージ低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveHunterPowerDown : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveHunterPowerDown()
			: base(Monster.ConditionFactor.BreakPassiveHunterPowerDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(1);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(1);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：ランスのダメージ低減の破壊.
	/// </summary>
	public class MonsterBreakPassiveLanceDamage : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBreakPassiveLanceDamage()
			: base(Monster.ConditionFactor.BreakPassiveHunterLanceDamageDown, true, string.Empty)
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(4);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			int iconID = monster.PassiveAbility.GetIconID(4);
			if (iconID >= 0) {
				RpgUIManager.stageInfo.CrearPassiveIcon (iconID);
			}
		}
	}

	/// <summary>
	/// 状態異常：火傷.
	/// </summary>
	public class MonsterBurn : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterBurn()
			: base(Monster.ConditionFactor.Burn, true, "CONDITION_BURN")
		{
		}
	}

	/// <summary>
	/// 状態異常：呪い.
	/// </summary>
	public class MonsterCurse : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterCurse()
			: base(Monster.ConditionFactor.Curse, true, "CONDITION_CURSE")
		{
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
		}
	}

	/// <summary>
	/// 状態異常：死亡.
	/// </summary>
	public class MonsterDeath : MonsterBase
	{
		/// <summary>ダメージタイミング用カウント.</summary>
		private float intervalTime;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterDeath()
			: base(Monster.ConditionFactor.Death, true, "CONDITION_DEATH")
		{
		}

		/// <summary>
		/// 発効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		/// <returns>発効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1.0f)
			{
				battleMaster.JudgeMonsterKill(null);
				// Unlike the damage conditions, the leftover fraction is dropped here, so the next
				// call comes a full second later.
				this.intervalTime = 0.0f;
			}

			return false;
		}
	}

	/// <summary>
	/// 状態異常：熱状態.
	/// </summary>
	public class MonsterFever : MonsterBase
	{
		/// <summary>ダメージタイミング用カウント.</summary>
		private float intervalTime;

		/// <summary>ダメージ値.</summary>
		private long damage;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterFever()
			: base(Monster.ConditionFactor.Fever, true, "CONDITION_FEVER")
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// When Check is set, the damage and timer are recalculated from the current info.
			if (this.Check)
			{
				this.UpdateParam(battleMaster, monster, info);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.UpdateParam(battleMaster, monster, info);
		}

		/// <summary>
		/// 発効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		/// <returns>発効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1.0f)
			{
				battleMaster.JudgeMonsterDamage(null, DamageType.Feaver, this.damage);
				// Subtracting one second keeps the leftover fraction for the next tick.
				this.intervalTime--;
			}

			// State and activity are reapplied every frame, so anything that changes them during
			// the fever is overridden on the next frame.
			monster.SetState(battleMaster, "OnFreeze");
			monster.SetActivity(battleMaster, "IdleAction");
			return false;
		}

		/// <summary>
		/// 計算パラメータの更新.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		private void UpdateParam(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			if (monster.Status.IsAlive)
			{
				// The damage is recalculated only for a living monster. Otherwise the previous
				// value and timer stay as they were.
				this.damage = monster.Status.GetMaxLifeWithRate(info.effectValue, 1000);
				this.intervalTime = 0.0f;
			}
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// Only a living monster is restored to its damaged state and controlled action.
			if (monster.Status.IsAlive)
			{
				monster.SetState(battleMaster, "OnDamaged");
				monster.SetActivity(battleMaster, "ControlAction");
			}
		}
	}

	/// <summary>
	/// 状態異常：炎上.
	/// </summary>
	public class MonsterFlames : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterFlames()
			: base(Monster.ConditionFactor.Flames, true, "CONDITION_FLAMES")
		{
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// The attribute is reset, and the icon shows only when IsAttributeChanged is true.
			monster.Attribute = 0;
			monster.View.ShowAttrIcon(monster.IsAttributeChanged ? monster.Attribute : 0);
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			monster.Attribute = 1;
			monster.View.ShowAttrIcon(monster.Attribute);

			// Unlike freeze and bind, the monster's activity is left unchanged.
			monster.SetState(battleMaster, "OnFlames");
		}
	}

	/// <summary>
	/// 状態異常：凍結.
	/// </summary>
	public class MonsterFreeze : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterFreeze()
			: base(Monster.ConditionFactor.Freeze, true, "CONDITION_FREEZE")
		{
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// The attribute is reset before the icon is chosen, and the state is restored only
			// while alive.
			monster.Attribute = 0;
			if (monster.Status.IsAlive)
			{
				monster.SetState(battleMaster, "OnDamaged");
				monster.SetActivity(battleMaster, "ControlAction");
			}

			monster.View.ShowAttrIcon(monster.IsAttributeChanged ? monster.Attribute : 0);
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			monster.Attribute = 2;
			monster.View.ShowAttrIcon(monster.Attribute);

			monster.SetState(battleMaster, "OnFreeze");
			monster.SetActivity(battleMaster, "IdleAction");
		}
	}

	/// <summary>
	/// 状態異常：凍傷.
	/// </summary>
	public class MonsterFrostbite : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterFrostbite()
			: base(Monster.ConditionFactor.Frostbite, true, "CONDITION_FROSTBITE")
		{
		}
	}

	/// <summary>
	/// 状態異常：怪光線.
	/// </summary>
	public class MonsterGlare : MonsterBase
	{
		/// <summary>ダメージタイミング用カウント.</summary>
		private float intervalTime;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterGlare()
			: base(Monster.ConditionFactor.Glare, true, "CONDITION_GLARE")
		{
		}
	}

	/// <summary>
	/// 状態異常：毒.
	/// </summary>
	public class MonsterPoison : MonsterBase
	{
		/// <summary>ダメージタイミング用カウント.</summary>
		private float intervalTime;

		/// <summary>ダメージ値.</summary>
		private long damage;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterPoison()
			: base(Monster.ConditionFactor.Poison, true, "CONDITION_POISON")
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// When Check is set, the damage and timer are recalculated from the current info.
			if (this.Check)
			{
				this.UpdateParam(battleMaster, monster, info);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.UpdateParam(battleMaster, monster, info);
		}

		/// <summary>
		/// 発効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		/// <returns>発効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1.0f)
			{
				battleMaster.JudgeMonsterDamage(null, DamageType.Poison, this.damage);
				// Subtracting one second keeps the leftover fraction for the next tick.
				this.intervalTime--;
			}

			return false;
		}

		/// <summary>
		/// 計算パラメータの更新.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		private void UpdateParam(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime = 0.0f;
			// effectValue is in ten-thousandths of max life. For example, 80000 * 250 / 10000 =
			// 2000. Multiplying before dividing keeps small rates from truncating to zero.
			this.damage = monster.Status.MaxLife * info.effectValue / 10000;
		}
	}

	/// <summary>
	/// 状態異常：再生.
	/// </summary>
	public class MonsterRegeneration : MonsterBase
	{
		/// <summary>ダメージタイミング用カウント.</summary>
		private float intervalTime;

		/// <summary>回復値.</summary>
		private long life;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterRegeneration()
			: base(Monster.ConditionFactor.Regeneration, true, "CONDITION_REGENERATION")
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// When Check is set, the heal amount and timer are recalculated from the current info.
			if (this.Check)
			{
				this.UpdateParam(battleMaster, monster, info);
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.UpdateParam(battleMaster, monster, info);
		}

		/// <summary>
		/// 発効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		/// <returns>発効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// The heal interval in seconds comes from optionValue, converted from long to float.
			float healTime = info.optionValue;
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= healTime)
			{
				battleMaster.JudgeMonsterHeal(null, this.life);
				// Keeping the remainder lets the next heal come exactly healTime after the
				// previous one.
				this.intervalTime -= healTime;
			}

			return false;
		}

		/// <summary>
		/// 計算パラメータの更新.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		private void UpdateParam(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime = 0.0f;
			// A negative effectValue is a fixed heal amount, so -500 heals 500. A zero or positive
			// value is a ten-thousandths rate of max life, as with poison.
			if (info.effectValue < 0)
			{
				this.life = (-info.effectValue);
			}
			else
			{
				this.life = monster.Status.MaxLife * info.effectValue / 10000;
			}
		}
	}

	/// <summary>
	/// 状態異常：感電.
	/// </summary>
	public class MonsterShock : MonsterBase
	{
		/// <summary>ダメージタイミング用カウント.</summary>
		private float intervalTime;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterShock()
			: base(Monster.ConditionFactor.Shock, true, "CONDITION_SHOCK")
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// When Check is set, the damage timer restarts from zero.
			if (this.Check)
			{
				this.intervalTime = 0.0f;
			}
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// Only a living monster is restored to its damaged state and controlled action.
			if (monster.Status.IsAlive)
			{
				monster.SetState(battleMaster, "OnDamaged");
				monster.SetActivity(battleMaster, "ControlAction");
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			monster.SetState(battleMaster, "OnFreeze");
			monster.SetActivity(battleMaster, "IdleAction");
		}

		/// <summary>
		/// 発効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		/// <returns>発効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1.0f)
			{
				battleMaster.JudgeMonsterDamage(null, DamageType.Thunder, info.effectValue);
				// Subtracting one second keeps the leftover fraction for the next tick.
				this.intervalTime--;
			}

			return false;
		}
	}

	/// <summary>
	/// 状態異常：病気.
	/// </summary>
	public class MonsterSick : MonsterBase
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterSick()
			: base(Monster.ConditionFactor.Sick, true, "CONDITION_SICK")
		{
		}

		/// <summary>
		/// 失効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// Only a living monster is restored to its damaged state and controlled action.
			if (monster.Status.IsAlive)
			{
				monster.SetState(battleMaster, "OnDamaged");
				monster.SetActivity(battleMaster, "ControlAction");
			}
		}

		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			monster.SetState(battleMaster, "OnFreeze");
			monster.SetActivity(battleMaster, "IdleAction");
		}
	}

	/// <summary>
	/// 状態異常：睡眠.
	/// </summary>
	public class MonsterSleep : MonsterBase
	{
		/// <summary>制限ダメージ.</summary>
		private long limitDamage;

		/// <summary>パラメータ更新用カウント.</summary>
		private float intervalTime;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MonsterSleep()
			: base(Monster.ConditionFactor.Sleep, true, "CONDITION_SLEEP")
		{
		}

		/// <summary>
		/// 状態更新チェック.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnUpdateCheckSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			if (this.Check)
			{
				// When Check is set, the heal timer, damage counter and damage limit are all reset
				// together.
				this.intervalTime = 0.0f;
				MonsterCommonStatus status = monster.Status.CommonStatus;
				// The damage counter restarts at every update check, so the limit counts only
				// damage taken since the condition was last applied.
				status.DamageCount = 0;

				long maxLife = status.MaxLife;
				// optionValue is a percentage of max life. For example, maxLife 50000 and
				// optionValue 20 give a limit of 10000. Integer division truncates.
				this.limitDamage = maxLife * info.optionValue / 100;
			}
		}
		/// <summary>
		/// 発効状態.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// Only the state changes here. The activity is not switched to idle.
			monster.SetState(battleMaster, "OnSleep");
		}

		/// <summary>
		/// 発効継続判定.
		/// </summary>
		/// <param name="battleMaster">動作主体.</param>
		/// <param name="monster">対象.</param>
		/// <param name="info">状態異常情報.</param>
		/// <returns>発効継続の場合はtrue、そうでない場合はfalse.</returns>
		protected override bool OnActiveSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			MonsterCommonStatus status = monster.Status.CommonStatus;

			this.intervalTime += Time.deltaTime;
			if (this.intervalTime >= 1.0f)
			{
				long maxLife = status.MaxLife;
				// effectValue is a percentage of max life healed once per second. For example,
				// 50000 * 3 / 100 = 1500.
				long value = maxLife * info.effectValue / 100;

				battleMaster.JudgeMonsterHeal(null, value);
				// Subtracting one second instead of resetting keeps the leftover fraction, so
				// ticks don't drift with frame length. At most one tick happens per frame.
				this.intervalTime --;
			}

			// Sleep ends on either limit: time running out, or damage taken reaching limitDamage.
			// effectTime is forced to zero because the base ORs the return value with effectTime >
			// 0, so returning false alone would not end it while time remains.
			if (info.effectTime <= 0.0f || status.DamageCount >= this.limitDamage)
			{
				info.effectTime = 0.0f;
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
