/*
 * Schedules gear-burst style attacks in battle. Each public entry method picks base data, sums a
 * percentage damage rate from the hunter's abilities against the leader monster, and registers two
 * delayed tasks with the battle master: one computes a hit count and calls a judge method, the
 * other plays the hit effect. Both tasks are iterators that count their delay down frame by frame
 * before acting. They take the delays from the base data, or fall back to 1.5 seconds when the
 * data is null. GearPotentialSet separately totals the potential values of a hunter's gear and
 * moncores into a table indexed by affect id.
 */
using Rpg.Battle.Data;
using Simulation;
using System.Collections;
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Rpg.Battle
{
	/// <summary>
	/// Every entry method registers the damage task before the effect task, and the class holds no
	/// state beyond the two fallback delays.
	/// </summary>
	public static class GearBurstUtils
	{
		/// <summary>
		/// Fallback waits in seconds, used by every entry method when its base data is null, for
		/// the damage and effect tasks respectively.
		/// </summary>
		private static readonly float defaultDelayDamageTime = 1.5f;
		private static readonly float defaultDelayEffectTime = 1.5f;

		/// ギアバースト入場動作
		public static void EntryGearBurstTask(BattleMaster battleMaster, Hunter hunter, GearType gearType, int multiple, uint joinerMask)
		{
			var leader = battleMaster.LeaderMonster;

			// 真ギアバーストIDを取得する
			var trueGearBurstId = 0;
			// The data may be null, in which case the damage task treats its hit count as zero
			// before the floor of one hit is applied.
			var bindTrueGearBurstBaseData = hunter.Status.Profile.GetGearBurstBaseData(gearType);
			if (bindTrueGearBurstBaseData != null)
			{
				trueGearBurstId = bindTrueGearBurstBaseData.id;
			}

			// アビリティ効果を取得する
			var damageRate = 100 + hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 142, trueGearBurstId);

			// The rate is a percentage that starts at 100, and each ability code adds its value;
			// for example, bonuses of 20, 0, 10 and 0 give 130. Code 142 is also handed to the
			// damage task, which uses it for hit-count bonuses.
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 181, trueGearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 210, trueGearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 229, trueGearBurstId);

			// 攻撃
			battleMaster.EntryQuestTask(
				BuildGearBurstDamageTask(
					battleMaster,
					hunter,
					leader,
					bindTrueGearBurstBaseData,
					damageRate,
					multiple,
					joinerMask,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayDamageTime : defaultDelayDamageTime,
					142,
					BattleMaster.GearBurstDamageKind.GearBurst
				)
			);

			// エフェクト
			battleMaster.EntryQuestTask(
				BuildGearBurstEffectTask(
					battleMaster,
					hunter,
					bindTrueGearBurstBaseData,
					gearType,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayEffectTime : defaultDelayEffectTime
				)
			);
		}

		/// ギアバースト入場動作（ギアバーストIDから）
		public static void EntryGearBurstTask(BattleMaster battleMaster, Hunter hunter, int gearBurstId, int multiple = 1, uint joinerMask = 0u)
		{
			// Same flow as the GearType overload, but the data comes from the shared base-data
			// table by id, the id itself goes to the ability lookups, and the effect task is the
			// variant without a gear type.
			var leader = battleMaster.LeaderMonster;
			var bindTrueGearBurstBaseData = GetGearBurstBaseData(gearBurstId);

			// アビリティ効果を取得する
			var damageRate = 100 + hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 142, gearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 181, gearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 210, gearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 229, gearBurstId);

			// 攻撃
			battleMaster.EntryQuestTask(
				BuildGearBurstDamageTask(
					battleMaster,
					hunter,
					leader,
					bindTrueGearBurstBaseData,
					damageRate,
					multiple,
					joinerMask,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayDamageTime : defaultDelayDamageTime,
					142,
					BattleMaster.GearBurstDamageKind.GearBurst
				)
			);

			// エフェクト
			battleMaster.EntryQuestTask(
				BuildGearBurstEffectTask(
					battleMaster,
					hunter,
					bindTrueGearBurstBaseData,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayEffectTime : defaultDelayEffectTime
				)
			);
		}

		/// ルーンドライブ入場動作
		public static void EntryRuneDriveTask(BattleMaster battleMaster, Hunter hunter, int gearBurstId)
		{
			// A leader carrying the anti-rune-drive aura cancels the whole action, with no damage,
			// effect or balloon message; with no leader the check is skipped and the rune drive
			// goes ahead.
			var leader = battleMaster.LeaderMonster;

			// アンチルーンドライブオーラ
			if (leader != null && leader.Condition.Check(Monster.ConditionFactor.AuraAntiRuneDrive))
				return;

			var bindTrueGearBurstBaseData = GetGearBurstBaseData(gearBurstId);
			var kind = BattleMaster.GearBurstDamageKind.RuneDrive;

			// アビリティ効果を取得する
			var damageRate = 100 + hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 143, gearBurstId);

			// Rune drive uses codes 143, 182, 211 and 229, and always passes one multiple with an
			// empty joiner mask, unlike the gear burst entries, which take both from the caller.
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 182, gearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 211, gearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 229, gearBurstId);

			// 攻撃
			battleMaster.EntryQuestTask(
				BuildGearBurstDamageTask(
					battleMaster,
					hunter,
					leader,
					bindTrueGearBurstBaseData,
					damageRate,
					1,
					0u,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayDamageTime : defaultDelayDamageTime,
					143,
					kind
				)
			);

			// エフェクト
			battleMaster.EntryQuestTask(
				BuildGearBurstEffectTask(
					battleMaster,
					hunter,
					bindTrueGearBurstBaseData,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayEffectTime : defaultDelayEffectTime
				)
			);

			// The balloon is shown right here in this call, apart from the task delays.
			var msg = SysTextData.GetText("battle_msg_ability_gearburst");
			hunter.View.BalloonMsg(msg, (int)SimRuttiController.PositionFlagType.TOP);
		}

		/// 終極呪文級大魔法（蘇生）判定
		public static bool IsResurrectionSpell(int gearBurstId)
		{
			// Scans the five affect slots in order, skips empty ones and stops at the first with
			// the Resurrection affect id; if no slot has it, the result stays false.
			var resurrection = false;
			var bindTrueGearBurstBaseData = GetGearBurstBaseData(gearBurstId);
			var affectList = new SimJsonAffectParamData[]
			{
				bindTrueGearBurstBaseData.affect1,
				bindTrueGearBurstBaseData.affect2,
				bindTrueGearBurstBaseData.affect3,
				bindTrueGearBurstBaseData.affect4,
				bindTrueGearBurstBaseData.affect5
			};
			foreach (var affect in affectList)
			{
				if (affect == null)
				{
					continue;
				}

				if (affect.affectId == (int)AffectId.Resurrection)
				{
					resurrection = true;
					break;
				}
			}

			return resurrection;
		}

		/// 終極呪文級大魔法入場動作
		public static void EntryTriggerSpellTask(BattleMaster battleMaster, Hunter hunter, int gearBurstId)
		{
			var leader = battleMaster.LeaderMonster;
			var kind = BattleMaster.GearBurstDamageKind.Spell;
			var bindTrueGearBurstBaseData = GetGearBurstBaseData(gearBurstId);

			// アビリティ効果を取得する
			var damageRate = 100 + hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 144, gearBurstId);

			// Spell uses codes 144, 183, 212 and 229, with one multiple and no joiners.
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 183, gearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 212, gearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 229, gearBurstId);

			// 攻撃
			battleMaster.EntryQuestTask(
				BuildGearBurstDamageTask(
					battleMaster,
					hunter,
					leader,
					bindTrueGearBurstBaseData,
					damageRate,
					1,
					0u,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayDamageTime : defaultDelayDamageTime,
					144,
					kind
				)
			);

			// エフェクト
			battleMaster.EntryQuestTask(
				BuildGearBurstEffectTask(
					battleMaster,
					hunter,
					bindTrueGearBurstBaseData,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayEffectTime : defaultDelayEffectTime
				)
			);
		}

		/// <summary>
		/// Unlike the other entries, this one starts from the caller's damage rate instead of 100.
		/// The damage goes through the magic task with code 145 and the Magic kind.
		/// </summary>
		public static void EntryMagicSwordTask(BattleMaster battleMaster, Hunter hunter, int gearBurstId, int damageRate)
		{
			var leader = battleMaster.LeaderMonster;
			var kind = BattleMaster.GearBurstDamageKind.Magic;
			var bindTrueGearBurstBaseData = GetGearBurstBaseData(gearBurstId);

			// アビリティ効果を取得する
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 145, gearBurstId);

			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 184, gearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 213, gearBurstId);
			damageRate += hunter.Ability.Affect(battleMaster, hunter, leader, (int)Ability.Kind.DamageRateAbility, 229, gearBurstId);

			// 攻撃
			battleMaster.EntryQuestTask(
				BuildMagicDamageTask(
					battleMaster,
					hunter,
					leader,
					bindTrueGearBurstBaseData,
					damageRate,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayDamageTime : defaultDelayDamageTime,
                    145,
					kind
				)
			);

			// エフェクト
			battleMaster.EntryQuestTask(
				BuildGearBurstEffectTask(
					battleMaster,
					hunter,
					bindTrueGearBurstBaseData,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayEffectTime : defaultDelayEffectTime
				)
			);
		}

		/// マジックポーション入場動作
		public static void EntryMagicPotionTask(BattleMaster battleMaster, Hunter hunter, int gearBurstId)
		{
			var leader = battleMaster.LeaderMonster;
			var kind = BattleMaster.GearBurstDamageKind.GearBurst;
			var bindTrueGearBurstBaseData = GetGearBurstBaseData(gearBurstId);

			// The rate is a flat 100 with no ability bonuses. Code 0 makes the magic task skip its
			// code-linked bonuses, though codes 184 and 213 are still added there.
			var damageRate = 100;

			// 攻撃
			battleMaster.EntryQuestTask(
				BuildMagicDamageTask(
					battleMaster,
					hunter,
					leader,
					bindTrueGearBurstBaseData,
					damageRate,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayDamageTime : defaultDelayDamageTime,
					0,
					kind
				)
			);

			// エフェクト
			battleMaster.EntryQuestTask(
				BuildGearBurstEffectTask(
					battleMaster,
					hunter,
					bindTrueGearBurstBaseData,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayEffectTime : defaultDelayEffectTime
				)
			);
		}

		/// モンスターバースト入場動作
		public static void EntryMonsterBurstTask(BattleMaster battleMaster, Hunter hunter, int multiple, uint joinerMask)
		{
			var leader = battleMaster.LeaderMonster;
			var kind = BattleMaster.GearBurstDamageKind.MonsterBurst;
			// The base data is the profile's first monster-burst entry, not a lookup by id.
			var bindTrueGearBurstBaseData = hunter.Status.Profile.monsterBurstBaseData[0];

			// Flat rate of 100. Code 232 feeds the hit-count bonuses, and MonsterBurst has no case
			// in the damage task's kind switch, so it gets only the generic additions.
			var damageRate = 100;

			// 攻撃
			battleMaster.EntryQuestTask(
				BuildGearBurstDamageTask(
					battleMaster,
					hunter,
					leader,
					bindTrueGearBurstBaseData,
					damageRate,
					multiple,
					joinerMask,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayDamageTime : defaultDelayDamageTime,
                    232,
                    kind
				)
			);

			// エフェクト
			battleMaster.EntryQuestTask(
				BuildGearBurstEffectTask(
					battleMaster,
					hunter,
					bindTrueGearBurstBaseData,
					bindTrueGearBurstBaseData != null ? bindTrueGearBurstBaseData.delayEffectTime : defaultDelayEffectTime
				)
			);
		}

		/// <summary>
		/// The entry methods fall back to the default delays when this returns null.
		/// </summary>
		private static SimJsonGearBurstBaseData GetGearBurstBaseData(int gearBurstId)
		{
			var data = SimBaseDataUtil.GetGearBurstBaseData(gearBurstId);
			return data;
		}

		/// ギアバーストダメージ計算
		private static IEnumerator BuildGearBurstDamageTask(
			BattleMaster battleMaster,
			Hunter hunter,
			Monster monster,
			SimJsonGearBurstBaseData baseData,
			int damageRate,
			int multiple,
			uint joinerMask,
			float delayTime,
			int multiDamageAbility = 0,
			BattleMaster.GearBurstDamageKind kind = BattleMaster.GearBurstDamageKind.GearBurst)
		{
			// Each pass subtracts that frame's Time.deltaTime and yields once, so 1.5 seconds at a
			// steady 60 fps takes about 90 passes; a delay of zero or less skips the wait.
			while (delayTime > 0f)
			{
				delayTime -= Time.deltaTime;
				yield return null;
			}

			var baseDamageNum = baseData != null ? baseData.damageNum : 0;
			// A zero, negative or missing hit count is raised to one before any bonus.
			var damageNum = Mathf.Max(1, baseDamageNum);

			if (multiDamageAbility != 0)
			{
				// The percentage bonus is taken from the current count and truncated by integer
				// division, then flat bonuses follow: 3 hits with a 50 rate bonus gives 3 +
				// 150/100 = 4, and a flat +2 makes 6.
				damageNum += (damageNum * hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddRateDamageAbility, multiDamageAbility, baseDamageNum)) / 100;

				damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, multiDamageAbility, baseDamageNum);
				damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, 229);

				// Code 229 is added for every kind, and the switch adds the pair of codes matching
				// the kind; kinds without a case add nothing more.
				switch (kind)
				{
					case BattleMaster.GearBurstDamageKind.RuneDrive:
						damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, 182);
						damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, 211);
						break;
					case BattleMaster.GearBurstDamageKind.GearBurst:
						damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, 181);
						damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, 210);
						break;
					case BattleMaster.GearBurstDamageKind.Spell:
						damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, 183);
						damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, 212);
						break;
				}
			}

			// A cap of zero means no limit; otherwise the count is clipped after all bonuses, so 8
			// hits with a cap of 5 become 5.
			var maxDamageNum = hunter.Status.Profile.option.maxGearBurstDamageNum;
			if (maxDamageNum != 0)
			{
				damageNum = Mathf.Min(damageNum, maxDamageNum);
			}

			// The final hit count, rate, multiple, joiner mask and kind are handed on together.
			battleMaster.JudgeGearBurst(hunter, baseData, damageNum, damageRate, multiple, joinerMask, kind);
		}

		/// 魔法ギア攻撃 ギアバーストダメージ計算
		private static IEnumerator BuildMagicDamageTask(
			BattleMaster battleMaster,
			Hunter hunter,
			Monster monster,
			SimJsonGearBurstBaseData baseData,
			int damageRate,
			float delayTime,
			int multiDamageAbility = 0,
			BattleMaster.GearBurstDamageKind kind = BattleMaster.GearBurstDamageKind.GearBurst)
		{
			while (delayTime > 0f)
			{
				delayTime -= Time.deltaTime;
				yield return null;
			}

			// Unlike the gear burst task, the count starts from the raw data value with no floor
			// of one.
			var damageNum = baseData.damageNum;

			if (multiDamageAbility != 0)
			{
				damageNum += (damageNum * hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddRateDamageAbility, multiDamageAbility, baseData.damageNum)) / 100;
				damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, multiDamageAbility, baseData.damageNum);
			}

			// Codes 184 and 213 are added on every call, even when no code was given above.
			damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, 184, baseData.damageNum);
			damageNum += hunter.Ability.Affect(battleMaster, hunter, monster, (int)Ability.Kind.AddDamageAbility, 213, baseData.damageNum);

			// A result below one is lifted to one and is then neither capped nor added to
			// MagicSwordCount. Otherwise the cap applies and the capped count is accumulated: 5
			// hits plus a bonus of 2 with a cap of 6 judges 6 hits and adds 6.
			if (damageNum < 1)
			{
				damageNum = 1;
			}
			else
			{
				var maxDamageNum = hunter.Status.Profile.option.maxGearBurstDamageNum;
				if (maxDamageNum != 0)
				{
					damageNum = Mathf.Min(damageNum, maxDamageNum);
				}

				// オレンジ玉数算出用（魔法攻撃力は算出に反映させない）
				hunter.Status.MagicSwordCount += damageNum;
			}

			battleMaster.JudgeMagic(hunter, baseData, damageNum, damageRate, kind);
		}

		/// ギアバーストエフェクト
		private static IEnumerator BuildGearBurstEffectTask(
			BattleMaster battleMaster,
			Hunter hunter,
			SimJsonGearBurstBaseData baseData,
			float delayTime)
		{
			// Same frame countdown as the damage tasks, then the effect without a gear type.
			while (delayTime > 0f)
			{
				delayTime -= Time.deltaTime;
				yield return null;
			}

			hunter.Effector.EffHitGearBurst(battleMaster, hunter, baseData);
		}

		/// ギアバーストエフェクト
		private static IEnumerator BuildGearBurstEffectTask(
			BattleMaster battleMaster,
			Hunter hunter,
			SimJsonGearBurstBaseData baseData,
			GearType gearType,
			float delayTime)
		{
			// Variant that also passes the gear type to the effect call; only the GearType entry
			// method uses it.
			while (delayTime > 0f)
			{
				delayTime -= Time.deltaTime;
				yield return null;
			}

			hunter.Effector.EffHitGearBurst(battleMaster, hunter, baseData, gearType);
		}
	}

	/// <summary>
	/// ギアポテンシャルセット
	/// </summary>
	public class GearPotentialSet
	{                         
		/// アビリティ配列
		private long[] affects = new long[ 29 ];

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public GearPotentialSet(HunterProfile profile, bool isGvG)
		{
			// All totals are built once here, so Affect does not see later changes to the profile.
			CollectPotentials( profile, isGvG );
		}

		/// 装備ポテンシャル効果値取得
		public long Affect( int affectId )
		{
			// Ids outside the 29-slot table read as 0 instead of throwing.
			return ( affectId >= 0 && affectId < affects.Length ) ? affects[ affectId ] : 0;
		}

		/// <summary>
		/// ポテンシャルを効果に収集する
		/// </summary>
		private void CollectPotentials(HunterProfile profile, bool isGvG)
		{
			// Each equipped piece contributes its GvG potential list in GvG battles and its normal
			// list otherwise, and empty slots are skipped; moncores then add to the same totals.
			if (profile.helmetBaseData != null)
			{
				EntryGearPotential( isGvG ? profile.helmetBaseData.gvgPotentialIds : profile.helmetBaseData.potentialIds );
			}

			if (profile.armorBaseData != null)
			{
				EntryGearPotential( isGvG ? profile.armorBaseData.gvgPotentialIds : profile.armorBaseData.potentialIds );
			}

			if (profile.gauntletBaseData != null)
			{
				EntryGearPotential( isGvG ? profile.gauntletBaseData.gvgPotentialIds : profile.gauntletBaseData.potentialIds );
			}

			if (profile.weaponBaseData != null)
			{
				EntryGearPotential( isGvG ? profile.weaponBaseData.gvgPotentialIds : profile.weaponBaseData.potentialIds );
			}

			foreach (var moncore in profile.moncoreList)
			{
				EntryMoncorePotential(
					SimBaseDataUtil.GetMoncoreBaseData(moncore.monsterId, (int)Moncore.Type.Potential),
					moncore.level
				);
			}
		}

		/// 装備ポテンシャルを効果に登録する
		private void EntryGearPotential(params int[] potentialIds)
		{
			// Missing game data or a missing list adds nothing. Each id takes the first matching
			// potential, unknown ids and out-of-range affect ids are ignored, and a repeated id is
			// added once per occurrence.
			if ( SimParamManager.jsonGameBaseData == null || potentialIds == null )
				return;

			foreach ( var id in potentialIds )
			{
				var potential = System.Array.Find( SimParamManager.jsonGameBaseData.gearPotentialBase, (p)=>{ return p.id == id; } );
				if ( potential != null )
				{
					var affectId = potential.affectId;

					if ( affectId >= 0 && affectId < affects.Length )
					{
						affects[ affectId ] += potential.affectValue;
					}
				}
			}
		}

		/// 護石ポテンシャルを効果に登録する
		private void EntryMoncorePotential(SimJsonAbilityMoncoreBaseData[] potentials, int moncoreLv)
		{
			if ( SimParamManager.jsonGameBaseData == null || potentials == null )
				return;

			foreach ( var potential in potentials )
			{
				var gearPotential = System.Array.Find( SimParamManager.jsonGameBaseData.gearPotentialBase, (p)=>{ return p.id == potential.effect_id; } );
				if ( gearPotential != null )
				{
					var affectId = gearPotential.affectId;

					if ( affectId >= 0 && affectId < affects.Length )
					{
						// The moncore value comes from the level and curve parameters and is cast
						// to long before it is summed.
						affects[ affectId ] += (long)SimMoncoreUtil.CalcEffectValue( moncoreLv, potential.effect1_min, potential.effect1_max, potential.level_max, potential.level_curve );
					}
				}
			}
		}
	}
}
