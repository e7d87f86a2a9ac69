/*
 * Evaluates data-driven hunter abilities during battle. HunterAbilityContext records the weapon id
 * and how many gear pieces of each genus and familiar are equipped. HunterAbilityBehaviour wraps
 * one SimJsonAbilityBaseData record with two effect slots. Each slot has an enabled flag that
 * Validate1/Validate2 set from the context, a calculation chosen by affectExp, and an optional
 * affect object built from its affect id. HunterAbilityGroup scans its abilities and filters each
 * slot by affect id, condition id and the monster's classis/familia. It then sums the slot values
 * or applies their affects. Slot 2's calculation is told whether slot 1 of the same ability
 * matched in that pass.
 */
using System;
using System.Collections.Generic;
using Simulation;
using UnityEngine;

namespace Rpg.Battle
{
	/// <summary>
	/// Holds per-hunter counts that premise checks and genus/familiar calculations read. Fill it
	/// before calling Validate1/Validate2 or the group queries.
	/// </summary>
	public class HunterAbilityContext
	{
		public int weaponId;
		/// <summary>
		/// Has twelve entries, so genus ids 0 to 11 are the only valid indices. The calculations
		/// read ids 1 to 11.
		/// </summary>
		public int[] genusGearNum = new int[12];
		/// <summary>
		/// Maps a familiar id to its count. Ids that were never added count as zero.
		/// </summary>
		public Dictionary<int, int> familiarGearNum = new Dictionary<int, int>();

		public HunterAbilityContext(int weaponId)
		{
			this.weaponId = weaponId;
		}

		/// <summary>
		/// Indexes the array directly, so a genus id outside 0 to 11 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public int GetGenusGearNum(int genusId)
		{
			return genusGearNum[genusId];
		}
		public void AddGenusGear(int genusId)
		{
			++genusGearNum[genusId];
		}

		/// <summary>
		/// An unknown id returns 0 and is not added to the dictionary.
		/// </summary>
		public int GetFamiliarGearNum(int familiarId)
		{
			int num;
			if (familiarGearNum.TryGetValue(familiarId, out num)) {
				return num;
			}
			return 0;
		}
		/// <summary>
		/// The first call for an id stores 1 and each later call adds one. For example, two calls
		/// with id 5 leave a count of 2.
		/// </summary>
		public void AddFamiliarGear(int familiarId)
		{
			int num;
			if (familiarGearNum.TryGetValue(familiarId, out num)) {
				familiarGearNum[familiarId] = num + 1;
			} else {
				familiarGearNum[familiarId] = 1;
			}
		}
	}

	/// <summary>
	/// One ability record with two independent slots. Each slot has its own enabled flag, its own
	/// affect object and a calculation that reads param1/option1 or param2/option2.
	/// </summary>
	public class HunterAbilityBehaviour
	{
		/// <summary>
		/// When this is 0, HunterAbilityGroup skips the classis/familia filters for both slots.
		/// </summary>
		public GearType GearType { get; private set; }
		public bool IsEnabled1 { get; private set; }
		public bool IsEnabled2 { get; private set; }

		public SimJsonAbilityBaseData BaseData { get; private set; }

		/// <summary>
		/// Null when the slot's affect id is not listed in CreateAffect. The slot then only
		/// produces a value and applies nothing.
		/// </summary>
		private IHunterAbilityAffect affect1;
		private IHunterAbilityAffect affect2;

		/// <summary>
		/// Both slots start enabled. They are only disabled once Validate1/Validate2 run against a
		/// context.
		/// </summary>
		public HunterAbilityBehaviour(GearType gearType, SimJsonAbilityBaseData baseData)
		{
			GearType = gearType;
			BaseData = baseData;

			affect1 = CreateAffect(baseData.affectId1);
			IsEnabled1 = true;

			affect2 = CreateAffect(baseData.affectId2);
			IsEnabled2 = true;
		}

		/// <summary>
		/// Only forwards to the affect objects. The enabled flags keep their values.
		/// </summary>
		public void Reset()
		{
			if (affect1 != null) {
				affect1.Reset();
			}

			if (affect2 != null) {
				affect2.Reset();
			}
		}

		/// <summary>
		/// Computes the slot 1 value, narrows it to int, and passes that number to the affect
		/// object. The affect object is skipped when there is none or when battleMaster is null,
		/// but the value is still returned.
		/// </summary>
		public int Affect1(HunterAbilityContext context, BattleMaster battleMaster, Hunter hunter, Monster monster, long val)
		{
			int result = (int)CalcExpNew1(context, battleMaster, hunter, val);

			if (affect1 != null && battleMaster != null) {
				affect1.Affect(battleMaster, hunter, monster, BaseData.affectId1, result, this);
			}

			return result;
		}

		/// <summary>
		/// isPrevMatch is forwarded to CalcExpNew2, where it changes the result for affectExp 103
		/// and 104.
		/// </summary>
		public int Affect2(HunterAbilityContext context, BattleMaster battleMaster, Hunter hunter, Monster monster, long val, bool isPrevMatch)
		{
			int result = (int)CalcExpNew2(context, battleMaster, hunter, val, isPrevMatch);

			if (affect2 != null && battleMaster != null) {
				affect2.Affect(battleMaster, hunter, monster, BaseData.affectId2, result, this);
			}

			return result;
		}

		/// <summary>
		/// affectExp 103 and 104 are handled here and never reach CalcExp. For example, with code
		/// 104, val 200 and param1 150, the result is 200*150/100 = 300. Other codes use CalcExp
		/// with param1 and option1.
		/// </summary>
		public long CalcExpNew1(HunterAbilityContext context, BattleMaster battleMaster, Hunter hunter, long val)
		{
			long param = BaseData.param1;

			switch (BaseData.affectExp) {
			case 103: return val * param;
			case 104: return val * param / 100;
			default: return CalcExp(context, battleMaster, hunter, param, val, BaseData.option1);
			}
		}

		/// <summary>
		/// For 103/104, slot 2 returns param2 alone when slot 1 matched, otherwise val + param2.
		/// For example, with val 200 and param2 30 the result is 30 or 230. This lets a summed
		/// total add only the bonus once slot 1 has already scaled val.
		/// </summary>
		public long CalcExpNew2(HunterAbilityContext context, BattleMaster battleMaster, Hunter hunter, long val, bool isPrevMatch)
		{
			long param = BaseData.param2;

			switch (BaseData.affectExp) {
			case 103:
			case 104: return isPrevMatch? param: val + param;
			default: return CalcExp(context, battleMaster, hunter, param, val, BaseData.option2);
			}
		}

		/// <summary>
		/// 有効な効果かどうか１
		/// </summary>
		public virtual void Validate1(HunterAbilityContext context)
		{
			// Reads only the slot 1 fields. option1 serves as the familiar id for premise 7.
			IsEnabled1 = DefaultValidate(context, BaseData.weapon1, BaseData.premiseId1, BaseData.premiseVal1, BaseData.option1);
		}

		/// <summary>
		/// 有効な効果かどうか２
		/// </summary>
		public virtual void Validate2(HunterAbilityContext context)
		{
			IsEnabled2 = DefaultValidate(context, BaseData.weapon2, BaseData.premiseId2, BaseData.premiseVal2, BaseData.option2);
		}

		/// <summary>
		/// A weapon id of 0 accepts any weapon. Premises 1 to 6 require at least premiseVal gear of
		/// that genus, and premise 7 requires at least premiseVal gear of familiar id option. Any
		/// other premise id passes. For example, premiseId 3 with premiseVal 2 is enabled once the
		/// context holds two genus-3 gear pieces.
		/// </summary>
		protected bool DefaultValidate(HunterAbilityContext context, int weaponId, int premiseId, int premiseVal, int option)
		{
			if (weaponId != 0 && context.weaponId!= weaponId) {
				return false;
			}

			switch (premiseId) {
			case 1: return premiseVal <= context.GetGenusGearNum(1);
			case 2: return premiseVal <= context.GetGenusGearNum(2);
			case 3: return premiseVal <= context.GetGenusGearNum(3);
			case 4: return premiseVal <= context.GetGenusGearNum(4);
			case 5: return premiseVal <= context.GetGenusGearNum(5);
			case 6: return premiseVal <= context.GetGenusGearNum(6);
			case 7: return premiseVal <= context.GetFamiliarGearNum(option);
			}

			return true;
		}

		/// <summary>
		/// Shared by both slots, which pass their own param and option. Divisions are integer
		/// divisions. For example, code 205 with param 10 and three genus-1 gear pieces gives
		/// 10*3/4 = 7. The combo codes ignore param and go through FilterCombo, which reads param1
		/// and param2 from BaseData whichever slot calls. Unlisted codes return param unchanged.
		/// </summary>
		private long CalcExp(HunterAbilityContext context, BattleMaster battleMaster, Hunter hunter, long param, long val, int option)
		{
			switch (BaseData.affectExp) {
			// 計算なし
			case 0: case 4: case 5: case 6: return 0;
			// 固定値
			case 100: return val + param;
			// 倍率
			case 101: return val * param;
			case 102: return val * param / 100;
			// 種族値
			case 200: return param * context.GetGenusGearNum(1);
			case 201: return param * context.GetGenusGearNum(2);
			case 202: return param * context.GetGenusGearNum(3);
			case 203: return param * context.GetGenusGearNum(4);
			case 204: return param * context.GetGenusGearNum(5);
			case 220: return param * context.GetGenusGearNum(6);
			case 229: return param * context.GetGenusGearNum(7);
			case 233: return param * context.GetGenusGearNum(8);
			case 237: return param * context.GetGenusGearNum(9);
			case 241: return param * context.GetGenusGearNum(10);
			case 245: return param * context.GetGenusGearNum(11);
			// 種族値 / 4
			case 205: return param * context.GetGenusGearNum(1) / 4;
			case 206: return param * context.GetGenusGearNum(2) / 4;
			case 207: return param * context.GetGenusGearNum(3) / 4;
			case 208: return param * context.GetGenusGearNum(4) / 4;
			case 209: return param * context.GetGenusGearNum(5) / 4;
			case 221: return param * context.GetGenusGearNum(6) / 4;
			case 230: return param * context.GetGenusGearNum(7) / 4;
			case 234: return param * context.GetGenusGearNum(8) / 4;
			case 238: return param * context.GetGenusGearNum(9) / 4;
			case 242: return param * context.GetGenusGearNum(10) / 4;
			case 246: return param * context.GetGenusGearNum(11) / 4;
			// 連撃種族値参照
			case 210: return FilterCombo(battleMaster, context.GetGenusGearNum(1));
			case 211: return FilterCombo(battleMaster, context.GetGenusGearNum(2));
			case 212: return FilterCombo(battleMaster, context.GetGenusGearNum(3));
			case 213: return FilterCombo(battleMaster, context.GetGenusGearNum(4));
			case 214: return FilterCombo(battleMaster, context.GetGenusGearNum(5));
			case 222: return FilterCombo(battleMaster, context.GetGenusGearNum(6));
			case 231: return FilterCombo(battleMaster, context.GetGenusGearNum(7));
			case 235: return FilterCombo(battleMaster, context.GetGenusGearNum(8));
			case 239: return FilterCombo(battleMaster, context.GetGenusGearNum(9));
			case 243: return FilterCombo(battleMaster, context.GetGenusGearNum(10));
			case 247: return FilterCombo(battleMaster, context.GetGenusGearNum(11));
			// 連撃種族値参照 / 4
			case 215: return FilterCombo(battleMaster, context.GetGenusGearNum(1)) / 4;
			case 216: return FilterCombo(battleMaster, context.GetGenusGearNum(2)) / 4;
			case 217: return FilterCombo(battleMaster, context.GetGenusGearNum(3)) / 4;
			case 218: return FilterCombo(battleMaster, context.GetGenusGearNum(4)) / 4;
			case 219: return FilterCombo(battleMaster, context.GetGenusGearNum(5)) / 4;
			case 223: return FilterCombo(battleMaster, context.GetGenusGearNum(6)) / 4;
			case 232: return FilterCombo(battleMaster, context.GetGenusGearNum(7)) / 4;
			case 236: return FilterCombo(battleMaster, context.GetGenusGearNum(8)) / 4;
			case 240: return FilterCombo(battleMaster, context.GetGenusGearNum(9)) / 4;
			case 244: return FilterCombo(battleMaster, context.GetGenusGearNum(10)) / 4;
			case 248: return FilterCombo(battleMaster, context.GetGenusGearNum(11)) / 4;

			// 風神・雷神系衣装
			case 225: return param * context.GetFamiliarGearNum(option);
			case 226: return param * context.GetFamiliarGearNum(option) / 4;
			case 227: return FilterCombo(battleMaster, context.GetFamiliarGearNum(option));
			case 228: return FilterCombo(battleMaster, context.GetFamiliarGearNum(option)) / 4;

			// ルーレット判定
			case 224: return FilterRoulette(battleMaster);

			// それ以外
			default: return param;
			}
		}

		/// <summary>
		/// Maps an affect id to the affect implementation that Affect1/Affect2 invoke. Many ids
		/// share one class, and any id not listed returns null, which leaves the slot value-only.
		/// Each call builds a new instance, so the two slots never share affect state.
		/// </summary>
		IHunterAbilityAffect CreateAffect(int affectId)
		{
			switch (affectId) {
			// 傲慢の咆哮
			case 8:
			case 9:
			case 22:
			// ストームモード
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			// スキルターン追加
			case 109:
			// おまけ
			case 110:
			case 111:
			// スキルターン追加 / 特殊
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
			case 121:
			case 122:
			case 123:
			case 124:
			case 125:
			case 126:
			case 127:
			case 128:
			case 129:
			case 130:
			case 131:
			case 132:
			case 133:
			case 134:
			case 135:
			case 136:
			case 137:
			case 138:
			// おまけ
			case 139:
			case 140:
			case 141:
			// スキルターン増減 / 乗算
			case 142:
			case 143:
			case 144:
			case 145:
			// スキルターン増減
			case 146:
			case 147:
			// 回避強化 / 防御不能
			case 148:
			case 149:
			// 攻撃防御低下（フロスト）
			case 150:
			case 151:
			case 152:
				return new Ability.HunterAffectCondition();

			// 会心率増加（同ターン）
			case 74:
			case 75:
			// 会心率増加（同ターン）特殊
			case 76:
			case 77:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
				return new Ability.HunterAffectConditionSelf();

			// ９９９の導き
			case 7:
				return new Ability.HunterDyingRecovery();

			// 集中状態
			case 13:
				return new Ability.HunterMaxGearBurstGaugeOnce();

			// 獣人化
			case 41:
				return new Ability.HunterInvokeRuneDrive();

			// ゲージ増加値アップ
			case 42:
			case 44:
			case 46:
				return new Ability.HunterGearBurstGaugeVal();
			// ゲージ増加率アップ
			case 43:
			case 45:
			case 47:
				return new Ability.HunterGearBurstGaugeRate();

			// 大タル爆弾Ｇ
			case 72:
			case 73:
				return new Ability.HunterDamageRate();
			}

			return null;
		}

		/// <summary>
		/// Returns zero until battleMaster.Judgment.ChainComboCount reaches param2. After that it
		/// returns param1 times the given count, multiplied in long.
		/// </summary>
		long FilterCombo(BattleMaster battleMaster, int param)
		{
			return (battleMaster.Judgment.ChainComboCount < BaseData.param2)? 0: (long)BaseData.param1 * (long)param;
		}

		long FilterRoulette(BattleMaster battleMaster)
		{
			// UnityEngine.Random.Range with int arguments excludes the maximum, so the roll is 1
			// to 99. param1 is therefore the number of winning rolls out of 99. For example,
			// param1 30 wins on rolls 1 to 30 and then returns param2.
			return (UnityEngine.Random.Range(1, 100) <= BaseData.param1)? BaseData.param2: 0;
		}
	}

	/// <summary>
	/// A named set of abilities. Every query walks all abilities and checks slot 1 before slot 2.
	/// </summary>
	public class HunterAbilityGroup
	{
		public string Name { get; private set; }
		public HunterAbilityBehaviour[] Abilities { get; private set; }

		public HunterAbilityGroup(string name, HunterAbilityBehaviour[] abilities)
		{
			Name = name;
			Abilities = abilities;
		}

		public void Reset()
		{
			foreach (HunterAbilityBehaviour ability in Abilities) {
				ability.Reset();
			}
		}

		// シングル飲み
		public long Affect(HunterAbilityContext context, BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int condId, long val)
		{
			// With no monster, baseData stays null and every classis/familia filter below passes.
			SimJsonMonsterBaseData baseData = (monster != null)? monster.Status.Profile.baseData: null;
			long result = 0;

			foreach (HunterAbilityBehaviour ability in Abilities) {
				bool isMatch = false;

				if (ability.IsEnabled1) {
					// A slot counts only if it is enabled, its affect id and condition id equal
					// the requested ones, and its condition test holds.
					if (CheckMatchAffect1(battleMaster, hunter, monster, ability, affectId) && CheckMatchCondition1(battleMaster, hunter, monster, ability, condId, val)) {
						// && binds tighter than ||, so this reads GearType == 0 || (classis ok &&
						// familia ok). A classis or familia of 0 in the data means any.
						if (ability.GearType == 0 || (ability.BaseData.classis1 == 0 || baseData == null || ability.BaseData.classis1 == baseData.classis) && (ability.BaseData.familia1 == 0 || baseData == null || ability.BaseData.familia1 == baseData.familia)) {
							result += ability.CalcExpNew1(context, battleMaster, hunter, val);
							// Records that slot 1 matched, so slot 2 adds only param2 for
							// affectExp 103/104. For example, with val 100, code 103, param1 2 and
							// param2 50 the total is 200 + 50 = 250. Without the slot 1 match it
							// would be 150.
							isMatch = true;
						}
					}
				}

				if (ability.IsEnabled2) {
					if (CheckMatchAffect2(battleMaster, hunter, monster, ability, affectId) && CheckMatchCondition2(battleMaster, hunter, monster, ability, condId, val)) {
						if (ability.GearType == 0 || (ability.BaseData.classis2 == 0 || baseData == null || ability.BaseData.classis2 == baseData.classis) && (ability.BaseData.familia2 == 0 || baseData == null || ability.BaseData.familia2 == baseData.familia)) {
							result += ability.CalcExpNew2(context, battleMaster, hunter, val, isMatch);
						}
					}
				}
			}

			return result;
		}

		// 両飲み
		public void AffectAny(HunterAbilityContext context, BattleMaster battleMaster, Hunter hunter, Monster monster, int condId, long val)
		{
			// Unlike Affect, this never compares affect ids. Any slot whose condition matches runs
			// Affect1/Affect2, which applies its affect object, and the computed values are
			// discarded.
			SimJsonMonsterBaseData baseData = (monster != null)? monster.Status.Profile.baseData: null;

			foreach (HunterAbilityBehaviour ability in Abilities) {
				bool isMatch = false;

				if (ability.IsEnabled1) {
					if (CheckMatchCondition1(battleMaster, hunter, monster, ability, condId, val)) {
						if (ability.GearType == 0 || (ability.BaseData.classis1 == 0 || baseData == null || ability.BaseData.classis1 == baseData.classis) && (ability.BaseData.familia1 == 0 || baseData == null || ability.BaseData.familia1 == baseData.familia)) {
							ability.Affect1(context, battleMaster, hunter, monster, val);
							isMatch = true;
						}
					}
				}

				if (ability.IsEnabled2) {
					if (CheckMatchCondition2(battleMaster, hunter, monster, ability, condId, val)) {
						if (ability.GearType == 0 || (ability.BaseData.classis2 == 0 || baseData == null || ability.BaseData.classis2 == baseData.classis) && (ability.BaseData.familia2 == 0 || baseData == null || ability.BaseData.familia2 == baseData.familia)) {
							ability.Affect2(context, battleMaster, hunter, monster, val, isMatch);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns at the first slot that would match. Conditions are tested with val 0, so
		/// value-based conditions such as part or slot numbers pass only when condParam also fits
		/// 0.
		/// </summary>
		public bool HasAbility(BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int condId)
		{
			SimJsonMonsterBaseData baseData = (monster != null)? monster.Status.Profile.baseData: null;

			foreach (HunterAbilityBehaviour ability in Abilities) {
				if (ability.IsEnabled1) {
					if (CheckMatchAffect1(battleMaster, hunter, monster, ability, affectId) && CheckMatchCondition1(battleMaster, hunter, monster, ability, condId, 0)) {
						if (ability.GearType == 0 || (ability.BaseData.classis1 == 0 || baseData == null || ability.BaseData.classis1 == baseData.classis) && (ability.BaseData.familia1 == 0 || baseData == null || ability.BaseData.familia1 == baseData.familia)) {
							return true;
						}
					}
				}

				if (ability.IsEnabled2) {
					if (CheckMatchAffect2(battleMaster, hunter, monster, ability, affectId) && CheckMatchCondition2(battleMaster, hunter, monster, ability, condId, 0)) {
						if (ability.GearType == 0 || (ability.BaseData.classis2 == 0 || baseData == null || ability.BaseData.classis2 == baseData.classis) && (ability.BaseData.familia2 == 0 || baseData == null || ability.BaseData.familia2 == baseData.familia)) {
							return true;
						}
					}
				}
			}

			return false;
		}

		// デバッグ用
		public bool HasAvailableAbility(BattleMaster battleMaster, Hunter hunter, Monster monster)
		{
			SimJsonMonsterBaseData baseData = (monster != null)? monster.Status.Profile.baseData: null;
			// Reads hunter.Status, so hunter must not be null here, unlike the monster.
			BattleWeapon weapon = hunter.Status.Profile.option.weaponType;

			// Ignores affect and condition ids from callers. Each enabled slot that passes the
			// monster filter is tested with its own affect id, condition id and condParam through
			// CheckAvailableAbility.
			foreach (HunterAbilityBehaviour ability in Abilities) {
				if (ability.IsEnabled1) {
					if (ability.GearType == 0 || (ability.BaseData.classis1 == 0 || baseData == null || ability.BaseData.classis1 == baseData.classis) && (ability.BaseData.familia1 == 0 || baseData == null || ability.BaseData.familia1 == baseData.familia)) {
						if (CheckAvailableAbility(battleMaster, hunter, monster, weapon, ability.BaseData.affectId1, ability.BaseData.condId1, ability.BaseData.condParam)) {
							return true;
						}
					}
				}

				if (ability.IsEnabled2) {
					if (ability.GearType == 0 || (ability.BaseData.classis2 == 0 || baseData == null || ability.BaseData.classis2 == baseData.classis) && (ability.BaseData.familia2 == 0 || baseData == null || ability.BaseData.familia2 == baseData.familia)) {
						if (CheckAvailableAbility(battleMaster, hunter, monster, weapon, ability.BaseData.affectId2, ability.BaseData.condId2, ability.BaseData.condParam)) {
							return true;
						}
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// Sums param, option and condParam over every matching slot whose param equals target. val
		/// therefore becomes target times the number of such slots. For example, two matching slots
		/// with target 20 give val 40. When nothing matches, all three outputs stay 0.
		/// </summary>
		public void FindAbilityParams(HunterAbilityContext context, BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int condId, int target, out int val, out int option, out int cond)
		{
			SimJsonMonsterBaseData baseData = (monster != null)? monster.Status.Profile.baseData: null;
			val = 0;
			option = 0;
			cond = 0;

			// Accumulates the three sums under string keys, all starting at zero, and copies them
			// to the out parameters at the end.
			Dictionary<string,int> resultParam = new Dictionary<string, int>(){{"value",val},{"option",option},{"cond",cond}};

			foreach (var _val in Abilities )
			{
				// Null entries in Abilities are skipped here, while the other queries would
				// dereference them.
				var ability = _val as HunterAbilityBehaviour;
				if ( ability == null ) continue;

				if (ability.IsEnabled1) {
					if (CheckMatchAffect1(battleMaster, hunter, monster, ability, affectId) && CheckMatchCondition1(battleMaster, hunter, monster, ability, condId, 0)) {
						if (ability.GearType == 0 || (ability.BaseData.classis1 == 0 || baseData == null || ability.BaseData.classis1 == baseData.classis) && (ability.BaseData.familia1 == 0 || baseData == null || ability.BaseData.familia1 == baseData.familia)) {
							if (ability.BaseData.param1 == target)
							{
								resultParam["value"] += ability.BaseData.param1;
								resultParam["option"] += ability.BaseData.option1;
								resultParam["cond"] += ability.BaseData.condParam;
							}
						}
					}
				}

				if (ability.IsEnabled2) {
					if (CheckMatchAffect2(battleMaster, hunter, monster, ability, affectId) && CheckMatchCondition2(battleMaster, hunter, monster, ability, condId, 0)) {
						if (ability.GearType == 0 || (ability.BaseData.classis2 == 0 || baseData == null || ability.BaseData.classis2 == baseData.classis) && (ability.BaseData.familia2 == 0 || baseData == null || ability.BaseData.familia2 == baseData.familia)) {
							if (ability.BaseData.param2 == target)
							{
								resultParam["value"] += ability.BaseData.param2;
								resultParam["option"] += ability.BaseData.option2;
								resultParam["cond"] += ability.BaseData.condParam;
							}
						}
					}
				}
			}

			val = resultParam["value"];
			option = resultParam["option"];
			cond = resultParam["cond"];
		}


		/// <summary>
		/// Always returns true, so an affect match depends only on the slot's affect id equal to
		/// the requested one.
		/// </summary>
		bool CheckMatchAffect(BattleMaster battleMaster, Hunter hunter, Monster monster, HunterAbilityBehaviour ability, int affectId)
		{
			return true;
		}

		bool CheckMatchAffect1(BattleMaster battleMaster, Hunter hunter, Monster monster, HunterAbilityBehaviour ability, int affectId)
		{
			return (ability.BaseData.affectId1 == affectId) && CheckMatchAffect(battleMaster, hunter, monster, ability, affectId);
		}

		bool CheckMatchAffect2(BattleMaster battleMaster, Hunter hunter, Monster monster, HunterAbilityBehaviour ability, int affectId)
		{
			return (ability.BaseData.affectId2 == affectId) && CheckMatchAffect(battleMaster, hunter, monster, ability, affectId);
		}

		/// <summary>
		/// Checks the condition selected by condId against the current battle. condId values not
		/// listed here pass. condParam and affectTime are shared by both slots, while first selects
		/// statusCondition1 or statusCondition2.
		/// </summary>
		bool CheckMatchCondition(BattleMaster battleMaster, Hunter hunter, Monster monster, HunterAbilityBehaviour ability, int condId, long val, bool first)
		{
			BattleContext context = BattleContext.Instance;
			int condParam = ability.BaseData.condParam;
			float affectTime = ability.BaseData.affectTime;

			switch (condId) {

			// モンスター属性
			case 43: return (monster != null) && (monster.Status.Profile.baseData.fgType == 2);
			case 44: return (monster != null) && (monster.Status.Profile.baseData.fgType == 1);
			case 174: return (monster != null) && (monster.Status.Profile.baseData.fgType == 3);

			// 体力条件
			case 39:
			case 55:
				return hunter.Status.Life == hunter.Status.MaxLife;
			// 残時間条件
			case 41:
				// Passes while the time elapsed since the round started is under affectTime.
				return context.NowQuestTime - context.RoundStartTime < affectTime;
			// 段階数条件
			case 105:
				return battleMaster.Judgment.NowStage <= condParam;

			// 段階数条件 + 残時間条件
			case 107:
				return battleMaster.Judgment.NowStage <= condParam && context.NowQuestTime - context.RoundStartTime < affectTime;

			// 体力条件2
			case 178: case 179: case 180: case 181: case 182: case 183: case 184: case 106:
				{
					// The threshold is a whole-number percentage of MaxLife. For example, MaxLife
					// 1000 with condParam 30 gives 300, and the check holds at Life 300 or below.
					long life = hunter.Status.MaxLife * condParam / 100;
					return hunter.Status.Life <= life;
				}

			// 体力条件３
			case 205: case 207: case 208: case 209: case 210: case 211: case 212: case 213:
			{
				long life = hunter.Status.MaxLife * condParam / 100;
				return hunter.Status.Life >= life;
			}

			// ダメージ条件２
			case 108:
				{
					long life = hunter.Status.MaxLife * condParam / 100;
					// Holds only for the change that takes Life from above the threshold to at or
					// below it. Later hits, with PrevLife already below the threshold, fail.
					return hunter.Status.PrevLife > life && hunter.Status.Life <= life;
				}
			// 体力条件４
			case 206:
				{
					long life = hunter.Status.MaxLife * condParam / 100;
					// The upward crossing: PrevLife was below the threshold and Life is now at or
					// above it.
					return hunter.Status.PrevLife < life && hunter.Status.Life >= life;
				}
			case 103:
				return (condParam == 0 || condParam == val);
			// スリンガー装填弾条件
			case 142: case 143: case 144: case 145:
				return (condParam == 0 || condParam == val);

			// パート番号条件
			case 128:
			case 129:
			case 133:
				// val acts as a reached number, so any val of condParam or more passes.
				return (condParam <= val);

			// 部位番号条件
			case 132:
				return (condParam == val);

			// 汎用条件
			case 153:
				return (condParam == 0 || condParam == val);
			// 汎用条件２
			case 154:
				return (condParam == 0 || condParam == val) && context.NowQuestTime - context.RoundStartTime < affectTime;

			/// エネミー属性
			case 192: return (monster != null) && (monster.Status.Profile.baseData.property == 1);
			case 193: return (monster != null) && (monster.Status.Profile.baseData.property == 2);
			case 194: return (monster != null) && (monster.Status.Profile.baseData.property == 3);
			case 195: return (monster != null) && (monster.Status.Profile.baseData.property == 4);
			case 196: return (monster != null) && (monster.Status.Profile.baseData.property == 5);

			// 状態異常条件
			case 228: case 229: case 230: case 231:
				// The status value is cast to Hunter.ConditionFactor, and the hunter's Condition
				// decides whether that state is active.
				return first? hunter.Condition.Check((Hunter.ConditionFactor)ability.BaseData.statusCondition1): hunter.Condition.Check((Hunter.ConditionFactor)ability.BaseData.statusCondition2);

			}

			return true;
		}

		/// <summary>
		/// The requested condId must equal the slot's own condId1 before the shared test runs.
		/// </summary>
		bool CheckMatchCondition1(BattleMaster battleMaster, Hunter hunter, Monster monster, HunterAbilityBehaviour ability, int condId, long val)
		{
			return (ability.BaseData.condId1 == condId) && CheckMatchCondition(battleMaster, hunter, monster, ability, condId, val, true);
		}

		bool CheckMatchCondition2(BattleMaster battleMaster, Hunter hunter, Monster monster, HunterAbilityBehaviour ability, int condId, long val)
		{
			return (ability.BaseData.condId2 == condId) && CheckMatchCondition(battleMaster, hunter, monster, ability, condId, val, false);
		}

		/// <summary>
		/// A separate condition table used only by HasAvailableAbility, and affectId is not read.
		/// The listed generic and part ids return true, while unlisted ids return false, the
		/// opposite default to CheckMatchCondition.
		/// </summary>
		bool CheckAvailableAbility(BattleMaster battleMaster, Hunter hunter, Monster monster, BattleWeapon weapon, int affectId, int condId, int condParam)
		{
			switch (condId) {
			case 38:
			case 39:
			case 40:
			case 41:
			case 42:
			case 64: // 汎用条件

			// パート番号条件
			case 1:
			case 2:
			case 3:
				return true;

			// 段階数条件
			case 105:
			case 107:
				// Both stage conditions check only the stage limit here. The time limit of 107 is
				// not tested.
				return battleMaster.Judgment.NowStage <= condParam;


			// マイモンスター条件
			case 45: return hunter.Status.IsMyOwn;

			/// エキストラクエスト属性
			case 46: return (BattleContext.Instance.Property == 1);
			case 47: return (BattleContext.Instance.Property == 2);
			case 48: return (BattleContext.Instance.Property == 3);
			case 49: return (BattleContext.Instance.Property == 4);
			case 50: return (BattleContext.Instance.Property == 5);

			/// 武器条件
			case 51: return (weapon == BattleWeapon.Lance);
			case 52: return (weapon == BattleWeapon.Dagger);

			/// モンスター属性
			case 43: return (monster != null) && (monster.Status.Profile.baseData.fgType == 2);
			case 44: return (monster != null) && (monster.Status.Profile.baseData.fgType == 1);
			case 174: return (monster != null) && (monster.Status.Profile.baseData.fgType == 3);

			/// エネミー属性
			case 192: return (monster != null) && (monster.Status.Profile.baseData.property == 1);
			case 193: return (monster != null) && (monster.Status.Profile.baseData.property == 2);
			case 194: return (monster != null) && (monster.Status.Profile.baseData.property == 3);
			case 195: return (monster != null) && (monster.Status.Profile.baseData.property == 4);
			case 196: return (monster != null) && (monster.Status.Profile.baseData.property == 5);

			}

			return false;
		}
	}
}
