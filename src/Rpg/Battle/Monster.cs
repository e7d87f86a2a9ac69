/*
 * Models one monster in battle by combining a data-driven status record, a view, and four effect
 * containers: buff statuses, conditions, condition flags and passive abilities. Power, defence,
 * speed and the tolerances are not stored. Each getter recomputes them from profile data, scaled
 * by buff percentages, active conditions and passive-ability hooks. The battle drives the monster
 * in a fixed order: the constructor, AddExtraState (creates the Effector and registers action
 * states), PrepareBattle, StartBattle, repeated Update and IssueAction calls, and finally
 * EndBattle. Attacks are deferred: SetAttackAction stores a closure, and IssueAction retries it
 * until it succeeds and enqueues a MonsterAttack command. Guard responses are collected per attack
 * number by NotifyAttackResponse and consumed by CheckCondGuardAction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRAROTEC;
using Simulation;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	/// <summary>
	/// モンスター.
	/// </summary>
	public class Monster : Battler
	{
		// バフステータス
		public enum BuffStatusFactor
		{
			/// <summary>
			/// Each factor gets one entry in GetBuffStatuses. Its effect value is read as a percent
			/// offset that the stat getters add to 100, so -30 means 70 percent of the base value.
			/// </summary>
			Power,				// 攻撃力
			Defence,			// 防御力
			Speed,				// 移動速度
			Critical,			// みねうち効果量
			PoisonTolerance,	// 毒状態耐性
			BlindTolerance,		// 盲目状態耐性
			WeakTolerance,		// 衰弱状態耐性
			AngryTolerance,		// 怒り状態耐性
			ShrinkTolerance,	// 怯み耐性
			StruggleTolerance,	// 化け耐性
			StunTolerance,		// 気絶状態耐性
			SleepTolerance,		// 睡眠状態耐性
			FlamesTolerance,	// 烈火状態耐性
			FreezeTolerance,	// 氷結状態耐性
			BindTolerance,		// 捕縛状態耐性
			ShockTolerance,		// 雷撃状態耐性
		}

		// コンディション
		public enum ConditionFactor
		{
			/// <summary>
			/// Factors registered in GetConditions get a behaviour object there. Monster reads them
			/// through Condition.Check, GetEffectValue and GetOptionValue, and ApplyConditionDamage
			/// walks every value of this enum.
			/// </summary>
			Poison,			// 毒
			Blind,			// 盲目状態
			Weak,			// 衰弱状態
			Angry,			// 怒り状態
			Armor,			// 武装状態
			Struggle,		// 化け状態
			StruggleOut,	// 化け反動
			Stun,			// 気絶状態
			Sleep,			// 睡眠状態
			Flames,			// 烈火状態
			Freeze,			// 氷結状態
			Bind,			// 捕縛状態
			Shock,			// 雷撃状態
			Regeneration,	// 再生
			Burn,			// 火傷
			Frostbite,		// 凍傷
			Tangle,			// 絡み
			Death,			// 死
			Bubble,			// あわあわ
			Glare,			// にらみ
			Absorb,			// 捕食
			Sick,			// 衰弱
			Fever,			// 発熱
			AlterDefault,	// 変容(無)
			AlterFire,		// 変容(炎)
			AlterWater,		// 変容(水)
			AlterWood,		// 変容(木)
			AlterLight,		// 変容(光)
			AlterDark,		// 変容(闇)
			AuraBarrier,	// 障壁発動
			AuraDamage,		// ダメージ発動
			AuraHeat,		// 熱波発動
			AuraCold,		// 冷波発動
			AuraHeal,		// 癒波発動
			AuraPowerUp,	// 強化波発動
			AuraAntiCombo,	// 妨害波発動
			AuraAntiGearBurst,	// 衝撃波発動
			AuraInfinity,	// 常時強化発動
			AuraUnderLimit,	// LV1状態継続発動
			AuraOverLimit,	// LV5状態継続発動
			AuraWind,		// 風波発動
			AuraDark,		// 闇波発動
			AuraGravity,	// 重力発動
			AuraAntiRuneDrive,	// 妨害発動
			AuraFireAbsor,	// 炎属性吸収発動
			AuraWaterAbsor,	// 水属性吸収発動
			AuraWoodAbsor,	// 木属性吸収発動
			AuraLightAbsor,	// 光属性吸収発動
			AuraDarkAbsor,	// 闇属性吸収発動
			BreakPassiveHunterPowerDown,		// ハンター攻撃力効果量低下
			BreakPassiveHunterElementDown,		// ハンター属性攻撃力効果量低下
			BreakPassiveHunterSwordDamageDown,	// 武器属性ダメージ低下(片手剣)
			BreakPassiveHunterLanceDamageDown,	// 武器属性ダメージ低下(槍)
			BreakPassiveHunterHammerDamageDown,	// 武器属性ダメージ低下(大剣・ハンマー)
			BreakPassiveHunterDaggerDamageDown,	// 武器属性ダメージ低下(双剣)
			BreakPassiveHunterBowDamageDown,	// 武器属性ダメージ低下(弓・ガンランス)
			BreakPassiveHunterCannonDamageDown,	// 武器属性ダメージ低下(弩砲)
			BreakPassiveGearBurstDamageDown,	// 武器属性ダメージ低下(ギアバースト)
			BreakPassiveHunterRodDamageDown,	// 武器属性ダメージ低下(杖)
			BreakPassiveCriticalDown,			// みねうち効果量低下
			BreakPassiveGearBirdBeastDamageDown,	// ギアスキル属性ダメージ低下(鳥獣型)
			BreakPassiveGearInsectDamageDown,	// ギアスキル属性ダメージ低下(昆虫型)
			BreakPassiveGearAquaticDamageDown,	// ギアスキル属性ダメージ低下(水棲型)
			BreakPassiveGearDivineBeastDamageDown,	// ギアスキル属性ダメージ低下(幻獣型)
			BreakPassiveGearDragonDamageDown,	// ギアスキル属性ダメージ低下(竜型)
			BreakPassiveGearFireDamageDown,		// ギアスキル属性ダメージ低下(炎属性)
			BreakPassiveGearWaterDamageDown,	// ギアスキル属性ダメージ低下(水属性)
			BreakPassiveGearWoodDamageDown,		// ギアスキル属性ダメージ低下(木属性)
			BreakPassiveGearLightDamageDown,	// ギアスキル属性ダメージ低下(光属性)
			BreakPassiveGearDarkDamageDown,		// ギアスキル属性ダメージ低下(闇属性)
			BreakPassivePoisonToleranceUp,		// 状態異常(毒)蓄積値増加
			BreakPassiveBlindToleranceUp,		// 状態異常(盲目)蓄積値増加
			BreakPassiveWeakToleranceUp,		// 状態異常(衰弱)蓄積値増加
			BreakPassiveStunToleranceUp,		// 状態異常(気絶)蓄積値増加
			BreakPassiveSleepToleranceUp,		// 状態異常(睡眠)蓄積値増加
			BreakPassiveFlamesToleranceUp,		// 状態異常(烈火)蓄積値増加
			BreakPassiveFreezeToleranceUp,		// 状態異常(氷結)蓄積値増加
			BreakPassiveBindToleranceUp,		// 状態異常(捕縛)蓄積値増加
			BreakPassiveShockToleranceUp,		// 状態異常(雷撃)蓄積値増加
			BreakPassivePowerUp,				// ジャスガ直後攻撃力増加
			BreakPassivePowerUpRate,			// ジャスガ直後攻撃力増加時増加割合
			BreakPassiveFlames,					// ジャスガ出し直後烈火状態
			BreakPassiveFreeze,					// ジャスガ出し直後氷結状態
			BreakPassiveBind,					// ジャスガ出し直後捕縛状態
			BreakPassivePetrify,				// ジャスガ出し直後石化状態
			BreakPassiveBerserk,				// ジャスガ出し直後狂乱
			BreakPassiveZombie,					// ジャスガ出し直後屍状態
			BreakPassiveSuppression,			// ジャスガ出し直後鎮圧状態
			BreakPassiveGearGenesisDamageDown,	// ギアスキル属性ダメージ低下(創世)
			BreakPassiveSpellDamageDown,		// 呪文スキルダメージ低下
			BreakPassiveAllDamage,				// 被ダメージ増加(全属性)
			AuraLight,							// 状態異常「光」発動
			/* ここから上は必ず変更しない */
			Curse,								// 呪い状態
			Bleed,								// 出血状態
		}

		// モード (the factors of a monster's modes; none is defined yet)
		public enum ModeFactor
		{
		}

		/// <summary>
		/// The constructor creates the flag set with no entries. AddExtraState adds a
		/// MonsterChildGuard flag for action code 1002.
		/// </summary>
		public enum ConditionFlagFactor
		{
			Substitute,			// 身代わり鳥
			AntiGearBurst,		// ギアバースト無効
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Monster(int id, MonsterStatus status, MonsterView view) : base(id)
		{
			// Status must be assigned before GetConditions runs below, because that method reads
			// Status.Profile for the monster size.
			Status = status;
			View = view;
			MonsterProfile profile = Status.Profile;
			// The base state component is added before any action-specific states that
			// AddExtraState registers later.
			AddComponent(new State.MonsterState());
			BuffStatus = new BuffStatusSet<BuffStatusFactor>(GetBuffStatuses());
			Condition = new MonsterCondition(GetConditions());
			ConditionFlag = new ConditionFlagSet<ConditionFlagFactor>(null);
			// KeepStayTime stops Update from sending stay-time sync before the battle starts;
			// StartBattle clears it.
			Status.NowActionPolicy |= MonsterStatus.ActionPolicy.KeepStayTime;
			PassiveAbility = new PassiveAbilitySet(profile);
			// Zero means "no override" for both attribute fields, so Attribute falls back to the
			// profile's base property.
			temporaryAttribute = 0;
			AlterAttribute = 0;
		}

		/// <summary>
		/// モンスターのステータスを取得
		/// </summary>
		public MonsterStatus Status { get; private set; }

		/// <summary>
		/// モンスターのビュークラスを取得
		/// </summary>
		public MonsterView View { get; private set; }

		/// <summary>
		/// モンスターのバフステータスを取得
		/// </summary>
		public BuffStatusSet<BuffStatusFactor> BuffStatus { get; private set; }

		/// <summary>
		/// モンスターのコンディションを取得
		/// </summary>
		public MonsterCondition Condition { get; private set; }

		/// <summary>
		/// モンスターのコンディションフラグを取得
		/// </summary>
		public ConditionFlagSet<ConditionFlagFactor> ConditionFlag { get; private set; }

		/// <summary>
		/// モンスターの特性効果を取得
		/// </summary>
		public PassiveAbilitySet PassiveAbility { get; private set; }

		/// <summary>
		/// モンスターの演出監督を取得
		/// </summary>
		public Effector.MonsterEffector Effector { get; private set; }

		//----

		/// <summary>
		/// リーダーかどうかを取得
		/// </summary>
		public bool IsLeader
		{
			get
			{
				// Compares the shared common status's leader id with this battler's Id. Only the
				// leader sends the periodic stay-time command in Update.
				return Status.CommonStatus.LeaderId == Id;
			}
		}

		/// <summary>
		/// 無敵かどうかを取得
		/// </summary>
		public bool IsInvincible
		{
			get
			{
				return Status.IsInvincible;
			}
		}

		/// <summary>
		/// 武装状態かを取得
		/// </summary>
		public bool IsArmor
		{
			get
			{
				// Armor counts if either the status record or an active Armor condition says so.
				return Status.IsArmor || Condition.Check(ConditionFactor.Armor);
			}
		}

		/// <summary>
		/// 死亡かどうか(アニメ再生が終わるまでfalse)
		/// </summary>
		public bool IsDie
		{
			get
			{
				// Stays false while the view is still animating, so the death motion can finish
				// before the monster is treated as dead.
				return !Status.IsAlive && !View.IsAnimating;
			}
		}

		/// <summary>
		/// 移動速度を取得(%単位)
		/// </summary>
		/// <value>The speed.</value>
		public float Speed
		{
			// Returns a multiplier rather than a percent. A Speed buff of -30 gives 0.01 * 70 =
			// 0.7, and a buff of -150 is clamped to 0 so speed never goes negative.
			get { return 0.01f * Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.Speed)); }
		}

		/// <summary>
		/// みねうち効果量を取得
		/// </summary>
		/// <value>The critical.</value>
		public int Critical
		{
			// Integer math truncates. A Critical buff of +20 on a data critical of 50 gives 120 *
			// 50 / 100 = 60, and that value is then reduced by any Weak or Sick effect.
			get { return FilterWeakCondition(Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.Critical)) * Status.Profile.monsterData.critical / 100); }
		}
		/// <summary>
		/// 通常の状態異常耐性を取得
		/// </summary>
		public int AngryTolerance
		{
			// Same buff-percent scaling as Critical but without the Weak/Sick filter. A buff of
			// -100 or lower makes the tolerance 0.
			get { return Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.AngryTolerance)) * Status.Profile.monsterData.angry / 100; }
		}
		/// <summary>
		/// 怯み耐性を取得
		/// </summary>
		public int ShrinkTolerance
		{
			// Scales the profile's flinch value by the ShrinkTolerance buff percent.
			get { return Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.ShrinkTolerance)) * Status.Profile.monsterData.flinches / 100; }
		}
		/// <summary>
		/// 化け耐性を取得
		/// </summary>
		public int StruggleTolerance
		{
			// Scales the profile's defenceAgony value by the StruggleTolerance buff percent.
			get { return Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.StruggleTolerance)) * Status.Profile.monsterData.defenceAgony / 100; }
		}
		/// <summary>
		/// 火傷耐性
		/// </summary>
		public int BurnTolerance
		{
			// This and the following tolerances return raw profile values, with no buff, passive
			// or condition adjustment.
			get { return Status.Profile.monsterData.defenceBurn; }
		}
		/// <summary>
		/// 凍傷耐性
		/// </summary>
		public int FrostbiteTolerance
		{
			get { return Status.Profile.monsterData.defenceFrostbite; }
		}
		/// <summary>
		/// 絡み耐性
		/// </summary>
		public int TangleTolerance
		{
			get { return Status.Profile.monsterData.defenceTangle; }
		}
		/// <summary>
		/// 捕食耐性
		/// </summary>
		public int AbsorbTolerance
		{
			get { return Status.Profile.monsterData.defenceAbsorb; }
		}
		/// <summary>
		/// 衰弱耐性
		/// </summary>
		public int SickTolerance
		{
			get { return Status.Profile.monsterData.defenceSick; }
		}
		/// <summary>
		/// 発熱耐性
		/// </summary>
		public int FeverTolerance
		{
			get { return Status.Profile.monsterData.defenceFever; }
		}
		/// <summary>
		/// にらみ耐性
		/// </summary>
		public int GlareTolerance
		{
			get { return Status.Profile.monsterData.defenceGlare; }
		}
		/// <summary>
		/// 呪い耐性
		/// </summary>
		public int CurseTolerance
		{
			get { return Status.Profile.monsterData.defenceCurse; }
		}
		/// <summary>
		/// 出血耐性
		/// </summary>
		public int BleedTolerance
		{
			get { return Status.Profile.monsterData.defenceBleed; }
		}

		/// <summary>
		/// 属性を取得
		/// </summary>
		public int Attribute
		{
			get
			{
				// Priority is the temporary motion attribute first, then AlterAttribute, then the
				// profile's base property.
				if (temporaryAttribute != 0)
				{
					return temporaryAttribute;	// モーションチェンジ属性を優先
				}
				// Because 0 means unset, an override of 0 cannot force the base property 0 while
				// AlterAttribute is non-zero.
				return AlterAttribute != 0 ? AlterAttribute : Status.Profile.baseData.property;
			}
			set
			{
				// The setter writes only the temporary attribute; assigning 0 clears the override
				// and restores the normal lookup.
				temporaryAttribute = value;
			}
		}

		/// <summary>
		/// 変容属性を取得する
		/// </summary>
		public int AlterAttribute { get; set; }

		/// <summary>
		/// 属性変化しているか？
		/// </summary>
		public bool IsAttributeChanged
		{
			// True when either override is non-zero, even if it happens to equal the base
			// property.
			get { return temporaryAttribute != 0 || AlterAttribute != 0; }
		}

		/// <summary>
		/// パワーを取得(%単位)
		/// </summary>
		/// <value>The power.</value>
		public int Power(BattleMaster battleMaster, Hunter hunter)
		{
			// Two passive hooks chain: id 32 runs first on the raw data power, and its result is
			// fed to id 31.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 31, PassiveAbility.Affect(battleMaster, hunter, this, 32, Status.Profile.monsterData.power));
			// While Angry, the data's attackAngry value replaces the whole computation, so buffs
			// and passives are ignored; the Weak/Sick filter still applies in both cases.
			int val = FilterWeakCondition(Condition.Check(ConditionFactor.Angry) ? Status.Profile.monsterData.attackAngry : Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.Power)) * baseVal / 100);
			int add = 0;
			// Condition adjustments add up as one percent offset. AuraPowerUp 20 and Burn 10 give
			// add = 10, so the value becomes val * 110 / 100.
			if (Condition.Check(ConditionFactor.AuraPowerUp)) add += (int)Condition.GetEffectValue(ConditionFactor.AuraPowerUp);
			if (Condition.Check(ConditionFactor.Burn)) add -= (int)Condition.GetEffectValue(ConditionFactor.Burn);
			// Glare subtracts its option value, not its effect value.
			if (Condition.Check(ConditionFactor.Glare)) add -= (int)Condition.GetOptionValue(ConditionFactor.Glare);
			// Skipped when the offsets cancel out. The factor is clamped at 0, so a net -120 gives
			// a power of 0.
			if (add != 0) val = val * Mathf.Max(0, 100 + add) / 100;
			return val;
		}

		/// <summary>
		/// 防御力を取得
		/// </summary>
		/// <value>The defence.</value>
		public int Defence(BattleMaster battleMaster, Hunter hunter)
		{
			// Same angry-replacement and Weak/Sick filtering as Power, with no passive hooks, and
			// clamped at 0 before condition offsets are applied.
			int val = Mathf.Max(0, FilterWeakCondition(Condition.Check(ConditionFactor.Angry) ? Status.Profile.monsterData.defenceAngry : Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.Defence)) * Status.Profile.monsterData.defence / 100));
			int add = 0;
			// Frostbite's effect value lowers defence by that percent; for example, 25 turns a
			// defence of 200 into 150.
			if (Condition.Check(ConditionFactor.Frostbite)) add -= (int)Condition.GetEffectValue(ConditionFactor.Frostbite);
			if (add != 0) val = val * Mathf.Max(0, 100 + add) / 100;
			return val;
		}

		/// <summary>
		/// 毒状態耐性を取得
		/// </summary>
		public int PoisonTolerance(BattleMaster battleMaster, Hunter hunter)
		{
			// Passive hooks apply in a fixed order: the poison-specific hook on the data value,
			// then the shared hook 43, then hook 45. Each step receives the previous result.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 22, Status.Profile.monsterData.defencePoison);
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 43, baseVal);	// 属性耐性上昇
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 45, baseVal);	// 状態異常耐性上昇
			// The buff is applied last as a percent. A base of 200 with a buff of -25 gives 75 *
			// 200 / 100 = 150.
			return Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.PoisonTolerance)) * baseVal / 100;
		}

		/// <summary>
		/// 盲目状態耐性を取得
		/// </summary>
		public int BlindTolerance(BattleMaster battleMaster, Hunter hunter)
		{
			// Same three-hook chain as PoisonTolerance, using the blind-specific ids and the
			// profile's defenceDarkness value.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 23, Status.Profile.monsterData.defenceDarkness);
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 43, baseVal);	// 属性耐性上昇
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 46, baseVal);	// 状態異常耐性上昇
			return Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.BlindTolerance)) * baseVal / 100;
		}

		/// <summary>
		/// 衰弱状態耐性を取得
		/// </summary>
		public int WeakTolerance(BattleMaster battleMaster, Hunter hunter)
		{
			// Same chain for weakness, then scaled by the WeakTolerance buff percent.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 24, Status.Profile.monsterData.defenceWeak);
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 43, baseVal);	// 属性耐性上昇
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 47, baseVal);	// 状態異常耐性上昇
			return Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.WeakTolerance)) * baseVal / 100;
		}

		/// <summary>
		/// 気絶状態耐性を取得
		/// </summary>
		public int StunTolerance(BattleMaster battleMaster, Hunter hunter)
		{
			// Same chain for stun, using the profile's defenceKnockout value.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 25, Status.Profile.monsterData.defenceKnockout);
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 43, baseVal);	// 属性耐性上昇
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 48, baseVal);	// 状態異常耐性上昇
			return Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.StunTolerance)) * baseVal / 100;
		}

		/// <summary>
		/// 睡眠状態耐性を取得
		/// </summary>
		public int SleepTolerance(BattleMaster battleMaster, Hunter hunter)
		{
			// Same chain for sleep, scaled by the SleepTolerance buff percent.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 26, Status.Profile.monsterData.defenceSleep);
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 43, baseVal);	// 属性耐性上昇
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 49, baseVal);	// 状態異常耐性上昇
			return Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.SleepTolerance)) * baseVal / 100;
		}

		/// <summary>
		/// 烈火状態耐性を取得
		/// </summary>
		public int FlamesTolerance(BattleMaster battleMaster, Hunter hunter)
		{
			// Same chain for flames, starting from the profile's defenceFrame value.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 27, Status.Profile.monsterData.defenceFrame);
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 43, baseVal);	// 属性耐性上昇
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 50, baseVal);	// 状態異常耐性上昇
			int buffVal = BuffStatus.GetEffectValue(BuffStatusFactor.FlamesTolerance);
			// An active Burn lowers the flames tolerance by its option value, folded into the buff
			// offset before clamping. A buff of 10 and a Burn option of 40 give 70 percent.
			if (Condition.Check(ConditionFactor.Burn)) buffVal -= (int)Condition.GetOptionValue(ConditionFactor.Burn);
			return Mathf.Max(0, 100 + buffVal) * baseVal / 100;
		}

		/// <summary>
		/// 氷結状態耐性を取得
		/// </summary>
		public int FreezeTolerance(BattleMaster battleMaster, Hunter hunter)
		{
			// Same chain for freeze, using its own pair of hook ids.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 28, Status.Profile.monsterData.defenceFreeze);
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 43, baseVal);	// 属性耐性上昇
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 51, baseVal);	// 状態異常耐性上昇
			int buffVal = BuffStatus.GetEffectValue(BuffStatusFactor.FreezeTolerance);
			// Frostbite's option value lowers freeze tolerance in the same way Burn lowers flames
			// tolerance.
			if (Condition.Check(ConditionFactor.Frostbite)) buffVal -= (int)Condition.GetOptionValue(ConditionFactor.Frostbite);
			return Mathf.Max(0, 100 + buffVal) * baseVal / 100;
		}

		/// <summary>
		/// 捕縛状態耐性を取得
		/// </summary>
		public int BindTolerance(BattleMaster battleMaster, Hunter hunter)
		{
			// Bind tolerance starts from the profile's defenceSpell value.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 29, Status.Profile.monsterData.defenceSpell);
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 43, baseVal);	// 属性耐性上昇
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 52, baseVal);	// 状態異常耐性上昇
			int buffVal = BuffStatus.GetEffectValue(BuffStatusFactor.BindTolerance);
			// An active Tangle lowers bind tolerance by its option value.
			if (Condition.Check(ConditionFactor.Tangle)) buffVal -= (int)Condition.GetOptionValue(ConditionFactor.Tangle);
			return Mathf.Max(0, 100 + buffVal) * baseVal / 100;
		}

		/// <summary>
		/// 雷撃状態耐性を取得
		/// </summary>
		public int ShockTolerance(BattleMaster battleMaster, Hunter hunter)
		{
			// Same chain for shock, with no condition adjustment.
			int baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 30, Status.Profile.monsterData.defenceShock);
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 43, baseVal);	// 属性耐性上昇
			baseVal = PassiveAbility.Affect(battleMaster, hunter, this, 53, baseVal);	// 状態異常耐性上昇
			return Mathf.Max(0, 100 + BuffStatus.GetEffectValue(BuffStatusFactor.ShockTolerance)) * baseVal / 100;
		}

		/// <summary>
		/// 戦闘用情報を追加する
		/// </summary>
		public void AddExtraState(BattleMaster battleMaster)
		{
			// Effector stays null until this call, so anything that uses it must run after
			// AddExtraState.
			Effector = new Effector.MonsterEffector(this);
			foreach (var param in Status.Profile.monsterData.actionParams)
			{
				// The same actionFunc-over-actionType choice is made in ExecAttackAction. The
				// codes in both switches must match, or a state is registered that is never
				// entered, or entered without being registered.
				int type = param.actionFunc != 0 ? param.actionFunc : param.actionType;	// actionFuncが指定されている場合はそちらを優先
				switch (type)
				{
					case 1:
						{
							// All type-1 params share one DownAttackState, which is created on
							// first use; each param adds its own actionType and extraParam1 to it.
							State.DownAttackState state = GetComponent<State.DownAttackState>();
							if (state == null)
							{
								state = new State.DownAttackState();
								AddComponent(state);
							}
							state.AddAction(param.actionType, param.extraParam1);
							break;
						}
					// Each capture-style code adds a general CaptureState plus the state specific
					// to that action.
					case 1001:
						this.AddComponent(new State.CaptureState());
						this.AddComponent(new State.SimpleCaptureState());
						break;
					case 1003:
						this.AddComponent(new State.CaptureState());
						this.AddComponent(new State.ThrowHunterState());
						break;
					case 1006:
						this.AddComponent(new State.CaptureState());
						this.AddComponent(new State.ThrustThunderState());
						break;
					case 1007:
						this.AddComponent(new State.CaptureState());
						this.AddComponent(new State.CaptureSuckerState());
						break;
					case 1008:
						this.AddComponent(new State.CaptureState());
						this.AddComponent(new State.SwallowHunterState());
						break;
					case 1002:
						this.AddComponent(new State.ChildGuardState());
						// Child-guard actions also set a MonsterChildGuard condition flag, passing
						// false to its FactorInfo.
						this.ConditionFlag.SetCondition(new ConditionFlagSet<ConditionFlagFactor>.FactorInfo(new ConditionFlag.MonsterChildGuard(), false));
						break;
					case 1005:
						AddComponent(new State.SpawnPawnState());
						break;
				}
			}
		}

		/// <summary>
		/// 攻撃アクションをセットする
		/// </summary>
		/// <param name="orderAttackId">Order attack identifier.</param>
		/// <param name="orderAttackCount">Order attack count.</param>
		public void SetAttackAction(int orderAttackId, int orderAttackCount)
		{
			// Replaces any attack still pending. Nothing is sent until IssueAction calls the
			// closure.
			commitFunc = (battleMaster, isForce) =>
						{
							// Without the Attack capability and without force, the closure returns
							// false, so the attack stays pending and is retried on the next
							// IssueAction.
							if (isForce || ((Status.NowCapability & MonsterStatus.Capability.Attack) != 0))
							{
								// Only the responsible side enqueues the command, and not while
								// NoCancelAction is set. Both cases still return true, so the
								// pending attack is dropped without being sent.
								if (Status.IsResponsible && ((Status.NowActionPolicy & MonsterStatus.ActionPolicy.NoCancelAction) == 0))
								{
									var t = battleMaster.Enqueue<Command.MonsterAttack>();
									t.Id = Id;
									t.OrderAttackId = orderAttackId;
									t.OrderAttackCount = orderAttackCount;
									t.HeartChance = Status.HeartChance;
									// Random.value lies in 0 to 1 inclusive, so the seed ranges
									// from 0 to 65535 and travels with the command.
									t.RandSeed = Mathf.FloorToInt(UnityEngine.Random.value * 65535);
								}
								return true;
							}
							return false;
						};
		}

		/// <summary>
		/// 次アクションを実行する
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		public override void IssueAction(BattleMaster battleMaster, bool isForce = false)
		{
			// Clears the hook when there is none or when it reports success. A false result keeps
			// it for the next call.
			if (commitFunc == null || commitFunc(battleMaster, isForce))
			{
				commitFunc = null;
			}
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		public override void Update(BattleMaster battleMaster)
		{
			// Buffs and conditions tick before the icon refresh, so the icon reflects the state
			// after this frame's expirations.
			BuffStatus.Update(battleMaster, this);
			Condition.Update(battleMaster, this);
			UpdateConditionIcon();
			ConditionFlag.Update(battleMaster, this);

			// 移動速度アップデート
			if ((Status.NowActionPolicy & MonsterStatus.ActionPolicy.UpdateSpeed) != 0)
			{
				View.BaseSpeed = Speed;
				Status.NowActionPolicy &= ~MonsterStatus.ActionPolicy.UpdateSpeed;
			}

			// 弱点表示更新
			switch (Status.SubAction)
			{
				// The weak point is shown with the second flag false in this sub-action and true
				// while capturing; any other sub-action hides it.
				case MonsterStatus.SubActionType.打倒可能:
					View.ShowWeakPoint(Status.NowWeakPoint, false);
					break;
				case MonsterStatus.SubActionType.捕獲中:
					View.ShowWeakPoint(Status.NowWeakPoint, true);
					break;
				default:
					View.HideWeakPoint();
					break;
			}

			// Stay-time sync runs only during live play outside a continue sequence, and only on
			// the responsible, living leader.
			if (battleMaster.IsPlaying && !battleMaster.IsContinueSequence && Status.IsResponsible && Status.IsAlive && this.IsLeader)
			{
				var commonStat = Status.CommonStatus;
				// エリア移動待機中なら、ステータスを同期する
				if (commonStat.NowEscapePhase == MonsterCommonStatus.EscapePhase.Standby && (Status.NowActionPolicy & MonsterStatus.ActionPolicy.KeepStayTime) == 0)
				{
					// Frame time accumulates until a full second has passed.
					sendWaitTime += Time.deltaTime;
					if (sendWaitTime >= 1.0f)
					{
						// Subtracting instead of zeroing keeps the remainder. A total of 1.03 s
						// sends once and leaves 0.03 s toward the next send.
						sendWaitTime = sendWaitTime - 1.0f;
						var t = battleMaster.Enqueue<Command.MonsterStayInfo>();
						// The command carries the shared stay time minus the one second just
						// elapsed.
						t.StayTime = commonStat.StayTime - 1.0f;
					}
				}
			}
		}

		/// <summary>
		/// モンスターにコンディションを設定する
		/// </summary>
		public void SetCondition(ConditionFactor factor, long effectValue, long optionValue, float effectTime)
		{
			// Activates the condition, then fires the tutorial trigger on every call, whatever the
			// factor.
			Condition.Activate(factor, effectValue, optionValue, effectTime);
			TutorialEventHandler.Trigger(TutorialEventTrigger.AffectMonsterCondition);
		}

		/// <summary>
		/// モンスターにダメージを与える
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="life">Life.</param>
		public void ApplyDamage(BattleMaster battleMaster, long life, long damage, DamageType damageType)
		{
			// Damage is skipped entirely when either the debug or the tutorial no-damage flag is
			// set; the damage number is not shown either.
			if (RpgDebugFlag.GetFlag(RpgDebugFlagType.MonsterNoDamage) == false
			    && TutorialFlag.GetFlag(TutorialFlagType.MonsterNoDamage) == false)
			{
				var commonStat = Status.CommonStatus;
				// life is the absolute new life value, not a delta; damage is used only for the
				// number the view displays.
				commonStat.Life = life;
				// ダメージ表示
				View.DispDamage(damageType, damage);
			}
		}

		/// <summary>
		/// モンスターの生存状態をチェックする
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		public bool CheckAlive(BattleMaster battleMaster)
		{
			var commonStat = Status.CommonStatus;
			if (commonStat.IsAlive == false)
			{
				// Avoids re-entering OnDead on each call once the monster is already in that
				// state.
				if (NowState.Equals("OnDead") == false)
				{
					SetState(battleMaster, "OnDead");
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// コンディション中、何らかの(ダメージ量に依存した)影響を受ける。
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter"></param>
		/// <param name="damage"></param>
		/// <param name="rate"></param>
		public void ApplyConditionDamage(BattleMaster battleMaster, Hunter hunter, long damage, int rate)
		{
			// Walks every enum value. Active conditions whose behaviour implements
			// IDamagableCondition receive the damage and rate, and the rest are ignored.
			var values = Enum.GetValues(typeof(ConditionFactor));
			foreach (ConditionFactor factor in values)
			{
				if (Condition.Check(factor))
				{
					var cond = Condition.GetBehaviour(factor) as Condition.IDamagableCondition;
					if (cond != null)
					{
						cond.ApplyDamage(battleMaster, hunter, damage, rate);
					}
				}
			}
		}

		/// <summary>
		/// 戦闘初期化
		/// </summary>
		public override void InitBattle(BattleMaster battleMaster)
		{
		}

		/// <summary>
		/// 戦闘準備
		/// </summary>
		public override void PrepareBattle(BattleMaster battleMaster)
		{
			// 特性効果の表示
			var affectInfos = new List<Tuple<string, string>>();
			// Copies the passive-effect pairs into an array for the view before the start action
			// is chosen.
			var enumerator = PassiveAbility.GetAffectInfos();
			while (enumerator.MoveNext())
			{
				affectInfos.Add(enumerator.Current);
			}
			View.DispPassiveInfo(affectInfos.ToArray());

			// 開始アクションの決定
			int startAction = 0;
			var startActions = Status.Profile.monsterData.startActions;
			// When startActions has entries, the first whose aiBlockId matches wins. If none
			// matches, startAction stays 0 and the option's startAction is not consulted.
			if (startActions != null && startActions.Length > 0)
			{
				int aiBlockId = Status.Profile.monsterData.aiBlockId;
				for (int i = 0; i < startActions.Length; ++i)
				{
					if (startActions[i].aiBlockId == aiBlockId)
					{
						startAction = startActions[i].startAction;
						break;
					}
				}
			}
			else
			{
				startAction = Status.Profile.monsterData.option.startAction;
			}

			// A non-zero start action enters OnAttack with its action param; zero enters OnAngry.
			if (startAction != 0)
			{
				SetState(battleMaster, "OnAttack", Status.OrderAttackData.GetActionParam(startAction));
			}
			else
			{
				SetState(battleMaster, "OnAngry");
			}
		}

		/// <summary>
		/// 戦闘開始
		/// </summary>
		public override void StartBattle(BattleMaster battleMaster)
		{
			// Switches the activity to ControlAction.
			SetActivity(battleMaster, "ControlAction");
			// Clearing KeepStayTime here is what allows Update to start sending stay-time sync.
			Status.NowActionPolicy &= ~MonsterStatus.ActionPolicy.KeepStayTime;
		}

		/// <summary>
		/// 戦闘終了
		/// </summary>
		public override void EndBattle(BattleMaster battleMaster, bool isFinished)
		{
			// Only a living monster gets its conditions cleared and re-ticked at the end of
			// battle.
			if (Status.IsAlive)
			{
				ImmediateResetCondition(battleMaster);
			}
			SetActivity(battleMaster, "IdleAction");
		}

		/// <summary>
		/// コンディションをリセットする
		/// </summary>
		public void ResetCondition()
		{
			// Only deactivates the effects; their side effects settle on the next Update unless
			// ImmediateResetCondition is used.
			Condition.DeactivateAll();
			ConditionFlag.DeactivateAll(false);
			BuffStatus.ResetAll();
		}

		/// <summary>
		/// コンディションを即時リセットする
		/// </summary>
		public void ImmediateResetCondition(BattleMaster battleMaster)
		{
			// Runs the three updates right away after the reset. The order here (conditions,
			// flags, buffs) differs from the order in Update.
			ResetCondition();
			Condition.Update(battleMaster, this);
			ConditionFlag.Update(battleMaster, this);
			BuffStatus.Update(battleMaster, this);
		}

		/// <summary>
		/// 攻撃アクションを実行する
		/// </summary>
		public void ExecAttackAction(BattleMaster battleMaster, int actionType)
		{
			// An action code of 0, or one with no param data, falls through to idle.
			if (actionType != 0)
			{
				var actionParam = Status.OrderAttackData.GetActionParam(actionType);
				if (actionParam != null)
				{
					// The actionFunc-over-actionType rule and the codes below mirror
					// AddExtraState, which registered the states entered here.
					int type = actionParam.actionFunc != 0 ? actionParam.actionFunc : actionParam.actionType;	// actionFuncが指定されている場合はそちらを優先
					switch (type)
					{
						case 1001:
							SetState(battleMaster, "OnSimpleCapture", actionParam);
							return;
						case 1003:
							SetState(battleMaster, "OnThrowHunter", actionParam);
							return;
						case 1006:
							SetState(battleMaster, "OnThrustThunder", actionParam);
							return;
						case 1007:
							SetState(battleMaster, "OnCaptureSucker", actionParam);
							return;
						case 1008:
							SetState(battleMaster, "OnSwallowHunter", actionParam);
							return;
						case 1002:
							SetState(battleMaster, "OnChildGuard", actionParam);
							return;
						case 1005:
							SetState(battleMaster, "OnSpawnPawn", actionParam);
							return;
						// Any code not listed, including 1, enters the generic OnAttack state.
						default:
							SetState(battleMaster, "OnAttack", actionParam);
							return;
					}
				}
			}

			// Only switches to OnIdle when not already there, to avoid restarting the idle state.
			if (!String.Equals(NowState, "OnIdle"))
			{
				SetState(battleMaster, "OnIdle");
			}
		}

		/// <summary>
		/// モーションを変更する
		/// </summary>
		public void ChangeMotion(BattleMaster battleMaster, string animName, string effectName, float speed, WrapMode wrapMode = WrapMode.ClampForever)
		{
			// The view changes motion first; effect triggers are looked up only when the profile
			// has an effectTrigger table.
			View.ChangeMotion(animName, speed, wrapMode);
			if (Status.Profile.effectTrigger != null)
			{
				// Uses only the temporary motion attribute to pick suffixed triggers, not
				// AlterAttribute.
				EntryMotionEvent(battleMaster, GetTrigger(animName, effectName, temporaryAttribute));
			}
		}

		/// <summary>
		/// モーションをクロスフェードで変更する
		/// </summary>
		public void ChangeMotionCrossFade(BattleMaster battleMaster, string animName, string effectName, float speed, float fadeTime = 0.3f, WrapMode wrapMode = WrapMode.ClampForever)
		{
			// Same as ChangeMotion, but the view blends over fadeTime seconds.
			View.ChangeMotionCrossFade(animName, speed, fadeTime, wrapMode);
			if (Status.Profile.effectTrigger != null)
			{
				EntryMotionEvent(battleMaster, GetTrigger(animName, effectName, temporaryAttribute));
			}
		}

		/// <summary>
		/// 行動判定から攻撃オーダーを選択する
		/// </summary>
		public int SelectOrderAttack(BattleMaster battleMaster)
		{
			// Judges are tried in table order and the first one that passes every filter wins, so
			// order in the data sets priority. The result is 0 when no judge passes or the table
			// is empty.
			int orderId = 0;
			var judges = Status.OrderAttackData.ActionJudges;
			if (judges != null && judges.Length > 0)
			{
				var context = BattleContext.Instance;
				// Elapsed seconds since the round started, taken from the shared battle context.
				float passedTime = context.NowQuestTime - context.RoundStartTime;
				int aiBlockId = Status.Profile.monsterData.aiBlockId;
				for (int i = 0; i < judges.Length; ++i)
				{
					var judge = judges[i];
					// AIブロック
					if (judge.aiBlockId != 0 && aiBlockId != judge.aiBlockId) continue;
					// 経過時間
					if (judge.passedTime_H > 0 && passedTime < judge.passedTime_H) continue;
					if (judge.passedTime_L > 0 && passedTime > judge.passedTime_L) continue;
					// 残り体力
					int lifeRate = Status.GetLifeRate();
					if (judge.remainRate_H > 0 && lifeRate < judge.remainRate_H) continue;
					if (judge.remainRate_L > 0 && lifeRate > judge.remainRate_L) continue;
					// コンディション (1:発動中 それ以外:非発動)
					if (judge.condition_Ps != 0 && (judge.condition_Ps == 1) != Condition.Check(ConditionFactor.Poison)) continue;
					if (judge.condition_Dk != 0 && (judge.condition_Dk == 1) != Condition.Check(ConditionFactor.Blind)) continue;
					if (judge.condition_Ag != 0 && (judge.condition_Ag == 1) != Condition.Check(ConditionFactor.Angry)) continue;
					// Unlike its neighbours, any non-zero invincibility field requires the monster
					// to be invincible; there is no "must not be" case.
					if (judge.condition_Iv != 0 && !IsInvincible) continue;
					if (judge.condition_St != 0 && (judge.condition_St == 1) != Condition.Check(ConditionFactor.Struggle)) continue;
					if (judge.condition_ST != 0 && (judge.condition_ST == 1) != Condition.Check(ConditionFactor.Stun)) continue;
					if (judge.condition_Sl != 0 && (judge.condition_Sl == 1) != Condition.Check(ConditionFactor.Sleep)) continue;
					if (judge.condition_Fl != 0 && (judge.condition_Fl == 1) != Condition.Check(ConditionFactor.Flames)) continue;
					if (judge.condition_Fr != 0 && (judge.condition_Fr == 1) != Condition.Check(ConditionFactor.Freeze)) continue;
					if (judge.condition_Bi != 0 && (judge.condition_Bi == 1) != Condition.Check(ConditionFactor.Bind)) continue;
					if (judge.condition_Sh != 0 && (judge.condition_Sh == 1) != Condition.Check(ConditionFactor.Shock)) continue;
					// オーラ
					if (judge.aura_Ba != 0 && (judge.aura_Ba == 1) != Condition.Check(ConditionFactor.AuraBarrier)) continue;
					if (judge.aura_Dm != 0 && (judge.aura_Dm == 1) != Condition.Check(ConditionFactor.AuraDamage)) continue;
					if (judge.aura_Ht != 0 && (judge.aura_Ht == 1) != Condition.Check(ConditionFactor.AuraHeat)) continue;
					if (judge.aura_Cd != 0 && (judge.aura_Cd == 1) != Condition.Check(ConditionFactor.AuraCold)) continue;
					if (judge.aura_Wd != 0 && (judge.aura_Wd == 1) != Condition.Check(ConditionFactor.AuraWind)) continue;
					if (judge.aura_Lt != 0 && (judge.aura_Lt == 1) != Condition.Check(ConditionFactor.AuraLight)) continue;
					if (judge.aura_Hl != 0 && (judge.aura_Hl == 1) != Condition.Check(ConditionFactor.AuraHeal)) continue;
					if (judge.aura_Pu != 0 && (judge.aura_Pu == 1) != Condition.Check(ConditionFactor.AuraPowerUp)) continue;
					if (judge.aura_Ac != 0 && (judge.aura_Ac == 1) != Condition.Check(ConditionFactor.AuraAntiCombo)) continue;
					if (judge.aura_Ag != 0 && (judge.aura_Ag == 1) != Condition.Check(ConditionFactor.AuraAntiGearBurst)) continue;
					if (judge.aura_If != 0 && (judge.aura_If == 1) != Condition.Check(ConditionFactor.AuraInfinity)) continue;
					if (judge.aura_Ul != 0 && (judge.aura_Ul == 1) != Condition.Check(ConditionFactor.AuraUnderLimit)) continue;
					if (judge.aura_Ol != 0 && (judge.aura_Ol == 1) != Condition.Check(ConditionFactor.AuraOverLimit)) continue;
					if (judge.aura_Dr != 0 && (judge.aura_Dr == 1) != Condition.Check(ConditionFactor.AuraDark)) continue;
					if (judge.aura_Gr != 0 && (judge.aura_Gr == 1) != Condition.Check(ConditionFactor.AuraGravity)) continue;
					if (judge.aura_Ar != 0 && (judge.aura_Ar == 1) != Condition.Check(ConditionFactor.AuraAntiRuneDrive)) continue;
					if (judge.aura_Af != 0 && (judge.aura_Af == 1) != Condition.Check(ConditionFactor.AuraFireAbsor)) continue;
					if (judge.aura_Aw != 0 && (judge.aura_Aw == 1) != Condition.Check(ConditionFactor.AuraWaterAbsor)) continue;
					if (judge.aura_Ao != 0 && (judge.aura_Ao == 1) != Condition.Check(ConditionFactor.AuraWoodAbsor)) continue;
					if (judge.aura_Al != 0 && (judge.aura_Al == 1) != Condition.Check(ConditionFactor.AuraLightAbsor)) continue;
					if (judge.aura_Ad != 0 && (judge.aura_Ad == 1) != Condition.Check(ConditionFactor.AuraDarkAbsor)) continue;
					// バフ(上昇)
					if (judge.parameter_H == 1
					    && BuffStatus.GetStatus(BuffStatusFactor.Power) < 1
					    && BuffStatus.GetStatus(BuffStatusFactor.Defence) < 1
					    && BuffStatus.GetStatus(BuffStatusFactor.Speed) < 1
					    && BuffStatus.GetStatus(BuffStatusFactor.Critical) < 1) continue;
					// バフ(低下)
					if (judge.parameter_L == 1
					    && BuffStatus.GetStatus(BuffStatusFactor.Power) > -1
					    && BuffStatus.GetStatus(BuffStatusFactor.Defence) > -1
					    && BuffStatus.GetStatus(BuffStatusFactor.Speed) > -1
					    && BuffStatus.GetStatus(BuffStatusFactor.Critical) > -1) continue;
					// 場所
					if (judge.place == 1 && !Status.IsGround) continue;
					// モンスター数
					if (judge.monsterNum_H > 0 && Status.CommonStatus.MonsterNum < judge.monsterNum_H) continue;
					if (judge.monsterNum_L > 0 && Status.CommonStatus.MonsterNum > judge.monsterNum_L) continue;
					// 属性
					if (judge.attribute != 0 && Attribute != judge.attribute) continue;
					// コンボ数
					if (battleMaster.Judgment.ChainComboCount < judge.combo_H) continue;

					// The first judge that passes every filter supplies the order id, and the scan
					// stops.
					orderId = judge.orderId;
					break;
				}
			}
			return orderId;
		}

		/// <summary>
		/// モンスターのコンディションクラス
		/// </summary>
		public class MonsterCondition : ConditionSet<ConditionFactor>
		{
			public Dictionary<string, int> ConditionCounterList = new Dictionary<string, int>();


			public MonsterCondition(FactorInfo[] infos) : base(infos)
			{
			}

			/// <summary>
			/// Passes false to CheckCondition for each registered entry whose factor's aspect in
			/// ConditionBaseData equals the given aspect, -1 by default.
			/// </summary>
			public void DeactivateAspectAll(int aspect = -1)
			{
				foreach (var info in infos)
				{
					var specs = ConditionBaseData.Instance;
					if (info != null && specs.GetMonsterConditionAspect(info.behaviour.Factor) == aspect)
					{
						CheckCondition(info, false);
					}
				}
			}
		}


		/// <summary>
		/// バフステータスセットを作成する
		/// </summary>
		/// <returns>The factors.</returns>
		BuffStatusSet<BuffStatusFactor>.FactorInfo[] GetBuffStatuses()
		{
			// Speed uses MonsterBuffSpeed and every other factor uses MonsterBuffStatus; each
			// label comes from the system text table.
			return new BuffStatusSet<BuffStatusFactor>.FactorInfo[]
			{
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.Power, SysTextData.GetText("battle_msg_monster_power"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.Defence, SysTextData.GetText("battle_msg_monster_defence"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffSpeed(BuffStatusFactor.Speed, SysTextData.GetText("battle_msg_monster_speed"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.Critical, SysTextData.GetText("battle_msg_monster_critical"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.PoisonTolerance, SysTextData.GetText("battle_msg_monster_poison_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.BlindTolerance, SysTextData.GetText("battle_msg_monster_blind_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.WeakTolerance, SysTextData.GetText("battle_msg_monster_weak_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.AngryTolerance, SysTextData.GetText("battle_msg_monster_angry_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.ShrinkTolerance, SysTextData.GetText("battle_msg_monster_shrink_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.StruggleTolerance, SysTextData.GetText("battle_msg_monster_struggle_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.StunTolerance, SysTextData.GetText("battle_msg_monster_stun_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.SleepTolerance, SysTextData.GetText("battle_msg_monster_sleep_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.FlamesTolerance, SysTextData.GetText("battle_msg_monster_flames_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.FreezeTolerance, SysTextData.GetText("battle_msg_monster_freeze_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.BindTolerance, SysTextData.GetText("battle_msg_monster_bind_tolerance"))),
				new BuffStatusSet<BuffStatusFactor>.FactorInfo(new BuffStatus.MonsterBuffStatus(BuffStatusFactor.ShockTolerance, SysTextData.GetText("battle_msg_monster_shock_tolerance")))
			};
		}

		/// <summary>
		/// コンディションセットを作成する
		/// </summary>
		/// <returns>The factors.</returns>
		ConditionSet<ConditionFactor>.FactorInfo[] GetConditions()
		{
			// Monsters without a size use "M"; the size is passed only to the aura behaviours.
			var monsterSize = Status.Profile.monsterData.option.size;
			if (String.IsNullOrEmpty(monsterSize))
				monsterSize = "M";
			// Policies group the entries: Struggle through Shock, plus Sick and Fever, share Ex1,
			// Armor alone uses Ex2, auras use Aux1, the Alter entries use Aux2, and the rest use
			// Ok.
			return new ConditionSet<ConditionFactor>.FactorInfo[]{
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterPoison()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBlind()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterWeak()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterAngry()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex2,  new Condition.MonsterArmor()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterStruggle()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterStruggleOut()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterStun()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterSleep()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterFlames()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterFreeze()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterBind()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterShock()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterRegeneration()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBurn()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterFrostbite()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterTangle()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterDeath()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok,  new Condition.MonsterAbsorb()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterSick()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ex1,  new Condition.MonsterFever()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok,  new Condition.MonsterGlare()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok,  new Condition.MonsterCurse()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok,  new Condition.MonsterBleed()),
				// ここからBreakPassive, BreakPassiveは消しちゃだめ
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveHunterPowerDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveHunterElementDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveHunterSwordDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveHunterLanceDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveHunterHammerDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveHunterDaggerDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveHunterBowDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveHunterCannonDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearBurstDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveHunterRodDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveCriticalDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearBirdBeastDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearInsectDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearAquaticDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearDivineBeastDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearDragonDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearFireDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearWaterDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearWoodDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearLightDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearDarkDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassivePoisonToleranceUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveBlindToleranceUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveWeakToleranceUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveStunToleranceUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveSleepToleranceUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveFlamesToleranceUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveFreezeToleranceUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveBindToleranceUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveShockToleranceUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassivePowerUp)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassivePowerUpRate)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveFlames)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveFreeze)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveBind)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassivePetrify)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveBerserk)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveZombie)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveSuppression)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveGearGenesisDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveSpellDamageDown)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Ok, new Condition.MonsterBreakPassive(ConditionFactor.BreakPassiveAllDamage)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraBarrier(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraDamage(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraHeat(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraCold(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraHeal(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraPowerUp(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraAntiCombo(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraAntiGearBurst(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraInfinity(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraWind(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraUnderLimit(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraOverLimit(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraDark(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraGravity(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraAntiRuneDrive(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraFireAbsor(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraWaterAbsor(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraWoodAbsor(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraLightAbsor(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraDarkAbsor(monsterSize)),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux1,new Condition.MonsterAuraLight(monsterSize)),
				// ここからヒットアイコンのコンディションです。これも消しちゃだめ。
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux2,new Condition.MonsterAlterDefault()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux2,new Condition.MonsterAlterFire()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux2,new Condition.MonsterAlterWater()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux2,new Condition.MonsterAlterWood()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux2,new Condition.MonsterAlterLight()),
				new ConditionSet<ConditionFactor>.FactorInfo(ConditionSet<ConditionFactor>.ComplexPolicy.Aux2,new Condition.MonsterAlterDark()),
			};
		}

		/// <summary>
		/// 条件付きガードのチェック
		/// </summary>
		/// <returns><c>true</c>, if cond guard action was checked, <c>false</c> otherwise.</returns>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="actionParam">Action parameter.</param>
		/// <param name="withAction">If set to <c>true</c> with action.</param>
		bool CheckCondGuardActionSub(BattleMaster battleMaster, SimJsonMonsterActionParamData actionParam, List<Tuple<int, bool, bool, bool>> guardList, bool withAction)
		{
			// Each tuple in guardList is (hunterId, isDamaged, isGuard, isJustGuard).
			// hunterGuarded ends up true when any living hunter was not damaged.
			var hunterGuarded	= false;	// ガードされているか
			// 対象ハンターの受けタイプを精査
			var selfGuarded		= false;	// 誰かガードしているか
			// The "any" flags start false and the "all" flags start true, so with no living
			// hunters both "all" flags stay true.
			var selfJustGuarded	= false;	// 誰かジャストガードしているか
			var aliveHunterGuarded = true;		// 全員ガードしているか
			var aliveHunterJustGuarded = true;	// 全員ジャストガードしているか
			// Dead hunters are skipped. A living hunter with no response makes the method return
			// false, so the entry is kept until every response arrives.
			foreach (var hunter in battleMaster.HunterList)
			{
				if (hunter.Status.IsAlive)
				{
					var p = guardList.FindIndex(c => c.Value1 == hunter.Id);
					if (p < 0)
					{
						return false;
					}
					hunterGuarded		|= !guardList[p].Value2;
					selfGuarded			|= guardList[p].Value3;
					aliveHunterGuarded	&= guardList[p].Value3;
					selfJustGuarded		|= guardList[p].Value4;
					aliveHunterJustGuarded	&= guardList[p].Value4;
				}
			}

			// ディレイありを想定
			if (!selfGuarded && !hunterGuarded && battleMaster.Negotiator.IsHostPlayer)
			{
				battleMaster.Enqueue<Rpg.Battle.Command.ResetChainCombo>();
			}

			// condGuard 1 needs any guard, 2 needs all living hunters to guard, 3 needs any just
			// guard, and 4 needs all of them to just guard.
			if (withAction && actionParam.condGuard != 0)
			{
				// ガードがあったら！
				if ((actionParam.condGuard == 1 && selfGuarded) ||
				    (actionParam.condGuard == 2 && aliveHunterGuarded) ||
				    (actionParam.condGuard == 3 && selfJustGuarded) ||
				    (actionParam.condGuard == 4 && aliveHunterJustGuarded))
				{
					// thenState takes precedence and gets an "On" prefix to form the state name;
					// thenAction is used only when thenState is empty.
					if (!String.IsNullOrEmpty(actionParam.thenState))
					{
						SetState(battleMaster, "On" + actionParam.thenState);
					}
					else if (actionParam.thenAction != 0)
					{
						SimJsonMonsterActionParamData data = Status.OrderAttackData.GetActionParam(actionParam.thenAction);
						if (data != null)
						{
							SetState(battleMaster, "OnAttack", data);
						}
					}
				}
			}

			// True means every living hunter has answered, so the caller removes this attack's
			// entry.
			return true;
		}


		/// <summary>
		/// コンディションアイコン更新
		/// </summary>
		void UpdateConditionIcon()
		{
			// Cycles one condition icon on the view, showing each active icon for about half a
			// second before moving on.
			ConditionBaseData.MonsterConditionSpec[] specs = ConditionBaseData.Instance.monsterSpecs;
			if (specs == null || specs.Length == 0)
				return;

			// iconId starts at 0, so the first spec is read before any icon has been chosen.
			ConditionBaseData.MonsterConditionSpec spec = specs[iconId];
			// A rescan happens when no icon is shown, the hold time has reached 0.5 s, or the
			// shown condition is no longer active.
			if (View.ConditionName == null || iconHoldTime >= 0.5f || !Condition.Check(spec.id))
			{
				// The scan starts after the current index and wraps round, ending on the current
				// one. With four specs and iconId 2 it checks 3, 0, 1, then 2.
				for (int i = 1; i <= specs.Length; ++i)
				{
					int pos = (iconId + i) % specs.Length;
					spec = specs[pos];
					if (!String.IsNullOrEmpty(spec.iconName) && Condition.Check(spec.id))
					{
						View.ConditionName = spec.iconName;
						iconId = pos;
						iconHoldTime = 0;
						return;
					}
				}
				// No active condition with an icon name clears the icon.
				View.ConditionName = null;
			}
			else
			{
				// Otherwise the current icon keeps counting toward its 0.5 s hold.
				iconHoldTime += Time.deltaTime;
			}
		}

		// 次アクション実行フック
		private Func<BattleMaster, bool, bool> commitFunc;
		// モーション属性記録用(一時的に属性変更して再生したい場合などに設定する)
		private int temporaryAttribute;
		/// <summary>
		/// Seconds accumulated toward the next stay-time send; Update keeps the remainder after
		/// each send.
		/// </summary>
		private float sendWaitTime;
		/// <summary>
		/// Index into ConditionBaseData's monster specs for the icon being shown.
		/// </summary>
		private int iconId;
		/// <summary>
		/// Seconds the current icon has been shown; reset to 0 when a new icon is picked.
		/// </summary>
		private float iconHoldTime;

		// ガード受けタイプ管理
		Dictionary<int, List<Tuple<int, bool, bool, bool>>> guardDict = new Dictionary<int, List<Tuple<int, bool, bool, bool>>>();

		/// <summary>
		/// 魔道杖の技効果によるパワー補正を行う
		/// </summary>
		private int FilterWeakCondition(int val)
		{
			// Weak and Sick effect values add up as one percent reduction. 30 and 20 give val * 50
			// / 100, and a total of 100 or more gives 0.
			if (Condition.Check(ConditionFactor.Weak) || Condition.Check(ConditionFactor.Sick))
			{
				var value = Condition.GetEffectValue(ConditionFactor.Weak) + Condition.GetEffectValue(ConditionFactor.Sick);
				if (value != 0 )
				{
					val = val * Mathf.Max(0, 100 - (int)value) / 100;
				}
			}
			return val;
		}

		/// <summary>
		/// Tries the attribute-suffixed trigger first: attribute 1 looks up animName plus "_fire",
		/// 2 "_ice", 3 "_tree", 4 "_light" and 5 "_dark". Other values, including 0, use no suffix.
		/// </summary>
		private Trigger GetTrigger(string animName, string effectName, int attr)
		{
			Trigger trigger = null;
			// 属性変更していてもメッシュがそういう名前になっていなかったら_fireとかつかないので、
			// 属性変更していてもしていなくてもとりあえず両方チェック。
			// 属性変更したときを優先する。
			switch (attr)
			{
				case 1:
					trigger = GetTrigger(animName + "_fire", effectName);
					break;
				case 2:
					trigger = GetTrigger(animName + "_ice", effectName);
					break;
				case 3:
					trigger = GetTrigger(animName + "_tree", effectName);
					break;
				case 4:
					trigger = GetTrigger(animName + "_light", effectName);
					break;
				case 5:
					trigger = GetTrigger(animName + "_dark", effectName);
					break;
			}
			// Falls back to the plain name when no suffixed trigger exists.
			return trigger != null ? trigger : GetTrigger(animName, effectName);
		}

		private Trigger GetTrigger(string animName, string effectName)
		{
			// The lookup key is the effect name prefixed to the animation name, or the animation
			// name alone when effectName is empty.
			return Status.Profile.effectTrigger.GetTrigger(String.IsNullOrEmpty(effectName) ? animName : effectName + animName);
		}

		/// <summary>
		/// トリガーに登録されるモーションイベントを登録する
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="trigger"></param>
		private void EntryMotionEvent(BattleMaster battleMaster, Trigger trigger)
		{
			// Nothing is scheduled without a battle master or a trigger; effects, flies and sounds
			// are each optional.
			if (battleMaster != null && trigger != null)
			{
				if (trigger.effects != null)
				{
					foreach (int effectId in trigger.effects)
					{
						var spec = EffectBaseData.Instance.GetEffectSpec(BattlerType.Monster, effectId);
						if (spec != null)
						{
							// Effects are not created now. The view runs the callback at
							// spec.startTime in the current motion.
							View.AddMotionEvent(spec.startTime, () =>
							{
								var nodes = battleMaster.Effector.CreateEffect(battleMaster, this, spec, true);
								// Effects marked to purge on motion change are registered so they
								// are removed when the motion changes.
								if (spec.onPurge == EffectSpec.OnPurge.MotionChange)
								{
									AddPurgeEffectOnChangeMotion(View, nodes);
								}
							});
						}
					}
				}

				if (trigger.flies != null)
				{
					foreach (int flyId in trigger.flies)
					{
						// Flies are scheduled the same way, at the fly spec's start_time.
						var spec = FlyBaseData.Instance.GetFlySpec(BattlerType.Monster, flyId);
						if (spec != null)
						{
							View.AddMotionEvent(spec.start_time, () =>
							{
								battleMaster.Effector.CreateFly(battleMaster, this, spec);
							});
						}
					}
				}

				if (trigger.seInfos != null)
				{
					foreach (var seInfo in trigger.seInfos)
					{
						// Each sound entry is scheduled through EntryPlaySE.
						EntryPlaySE(seInfo);
					}
				}
			}
		}

		/// <summary>
		/// SEの登録
		/// </summary>
		/// <param name="seInfo"></param>
		private void EntryPlaySE(SEInfo seInfo)
		{
			// Entries with an empty cue name are skipped; otherwise the sound plays at
			// seInfo.frame in the motion.
			if (!String.IsNullOrEmpty(seInfo.queName))
			{
				View.AddMotionEvent(seInfo.frame, () =>
				{
					DRAROTEC.SysAudioPlayer.PlaySE(seInfo.queName);
				});
			}
		}

		/// <summary>
		/// DamageCalculatorで指定したエフェクトを作る(アタッチ用)
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="pack"></param>
		/// <param name="modifyAction"></param>
		public void CreateBindEffect(BattleMaster battleMaster, EffectPack pack, Action<BattleEffectNode[]> modifyAction = null)
		{
			// Instance shortcut that passes this monster to the static overload.
			CreateBindEffect(battleMaster, this, pack, modifyAction);
		}

		/// <summary>
		/// プログラムから指定するエフェクト(アタッチ用ですよ)
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="monster"></param>
		/// <param name="pack"></param>
		/// <param name="modifyAction"></param>
		public static void CreateBindEffect(BattleMaster battleMaster, Monster monster, EffectPack pack, Action<BattleEffectNode[]> modifyAction = null)
		{
			// Like EntryMotionEvent, but driven by an EffectPack, and the created nodes can be
			// adjusted through modifyAction.
			if (pack != null)
			{
				if (pack.effects != null)
				{
					foreach (int effectId in pack.effects)
					{
						var spec = EffectBaseData.Instance.GetEffectSpec(BattlerType.Monster, effectId);
						if (spec != null)
						{
							monster.View.AddMotionEvent(spec.startTime, () =>
							{
								var nodes = battleMaster.Effector.CreateEffect(battleMaster, monster, spec, true) ;
								// modifyAction sees the nodes before they are registered for
								// purging on motion change.
								if (modifyAction != null) modifyAction(nodes);
								// 特殊消去フラグがセットされた場合、アニメーション遷移時にパーティクルを削除する
								if ( monster!=null && spec.onPurge==EffectSpec.OnPurge.MotionChange)
								{
									monster.AddPurgeEffectOnChangeMotion(monster.View, nodes);
								}
							});
						}
					}
				}

				if (pack.flies != null)
				{
					foreach (int flyId in pack.flies)
					{
						var spec = FlyBaseData.Instance.GetFlySpec(BattlerType.Monster, flyId);
						if (spec != null)
						{
							// Flies from the pack are scheduled on the view's motion events, as in
							// EntryMotionEvent.
							monster.View.AddMotionEvent(spec.start_time, () =>
							{
								battleMaster.Effector.CreateFly(battleMaster, monster, spec);
							});
						}
					}
				}
			}
		}

		/// <summary>
		/// プログラムから指定するエフェクト
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="pack"></param>
		/// <param name="effectAction"></param>
		/// <param name="flyAction"></param>
		public void CreateEffect(BattleMaster battleMaster, EffectPack pack, Action<BattleEffectNode[]> effectAction = null, Action<BattleFlyNode[]> flyAction = null)
		{
			// Instance shortcut that passes this monster to the static overload.
			CreateEffect(battleMaster, this, pack, effectAction, flyAction);
		}

		/// <summary>
		/// プログラムから指定するエフェクト
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="monster"></param>
		/// <param name="pack"></param>
		/// <param name="effectAction"></param>
		/// <param name="flyAction"></param>
		public static void CreateEffect(BattleMaster battleMaster, Monster monster, EffectPack pack,
										Action<BattleEffectNode[]> effectAction = null, Action<BattleFlyNode[]> flyAction = null)
		{
			// Same as CreateEffectWithCancelKey with a null cancel key.
			CreateEffectWithCancelKey(battleMaster, monster, pack, null, effectAction, flyAction);
		}

		/// <summary>
		/// プログラムから指定するエフェクト
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="pack"></param>
		/// <param name="cancelKey"></param>
		/// <param name="effectAction"></param>
		/// <param name="flyAction"></param>
		public void CreateEffectWithCancelKey(BattleMaster battleMaster, EffectPack pack, string cancelKey,
											  Action<BattleEffectNode[]> effectAction = null, Action<BattleFlyNode[]> flyAction = null)
		{
			// Instance shortcut that passes this monster to the static overload.
			CreateEffectWithCancelKey(battleMaster, this, pack, cancelKey, effectAction, flyAction);
		}

		/// <summary>
		/// プログラムから指定するエフェクト
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="monster"></param>
		/// <param name="pack"></param>
		/// <param name="cancelKey"></param>
		/// <param name="effectAction"></param>
		/// <param name="flyAction"></param>
		public static void CreateEffectWithCancelKey(BattleMaster battleMaster, Monster monster, EffectPack pack, string cancelKey,
											  Action<BattleEffectNode[]> effectAction = null, Action<BattleFlyNode[]> flyAction = null)
		{
			// Unlike CreateBindEffect, timing is handed to the battle Effector's start-time
			// methods instead of the view's motion events, and the cancel key is passed along.
			if (pack != null)
			{
				if (pack.effects != null)
				{
					foreach (int effectId in pack.effects)
					{
						var spec = EffectBaseData.Instance.GetEffectSpec(BattlerType.Monster, effectId);
						if (spec != null)
						{
							// Specs that are not found are skipped without error.
							battleMaster.Effector.CreateEffectAtStartTimeWithCancelKey(battleMaster, monster, spec, cancelKey, effectAction);
						}
					}
				}

				if (pack.flies != null)
				{
					foreach (int flyId in pack.flies)
					{
						var spec = FlyBaseData.Instance.GetFlySpec(BattlerType.Monster, flyId);
						if (spec != null)
						{
							battleMaster.Effector.CreateFlyAtStartTimeWithCancelKey(battleMaster, monster, spec, cancelKey, flyAction);
						}
					}
				}
			}
		}

		/// ガード応答通知
		public void NotifyAttackResponse(int attackNo, int hunterId, bool isDamaged, bool isGuard, bool isJustGuard)
		{
			// Responses are grouped by attack number; a new list is made the first time a number
			// is seen.
			List<Tuple<int, bool, bool, bool>> list = null;
			if (!guardDict.TryGetValue(attackNo, out list))
			{
				list = new List<Tuple<int, bool, bool, bool>>(4);
				guardDict.Add(attackNo, list);
			}
			// Duplicate responses from one hunter are all appended, but CheckCondGuardActionSub
			// uses only the first one it finds.
			list.Add(new Tuple<int, bool, bool, bool>(hunterId, isDamaged, isGuard, isJustGuard));
		}

		/// ガード受けタイプリセット
		public void ClearAttackResponse()
		{
			// Drops every pending response, including attacks that were never resolved.
			guardDict.Clear();
		}

		/// <summary>
		/// 条件付きガードのチェック
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="actionParam">Action parameter.</param>
		/// <param name="withAction">If set to <c>true</c> with parameter1.</param>
		public void CheckCondGuardAction(BattleMaster battleMaster, SimJsonMonsterActionParamData actionParam, bool withAction)
		{
			// Handles at most one attack per call: the first entry whose living hunters have all
			// responded.
			foreach (var target in guardDict)
			{
				if (CheckCondGuardActionSub(battleMaster, actionParam, target.Value, withAction))
				{
					// The break is required, because removing from a Dictionary while its foreach
					// continues would invalidate the enumerator.
					guardDict.Remove(target.Key);
					break;
				}
			}
		}
	}
}
