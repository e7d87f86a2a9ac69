/*
 * Keeps the tunable battle numbers in one lazily created singleton table. The initialisers here
 * are the values used whenever the table data does not set a field. A few methods read these
 * fields with clamping or lookup. The editor-only importer fills the table from a JSON sheet:
 * scalar fields from the rules table, then the AI and enchant level rule arrays.
 */
using System;
using System.Diagnostics;

using UnityEngine;
using DRAROTEC;

// バトル用の各種数値や定数など

namespace Rpg.Battle.Data {
	public class BattleRules : LocalDatabase.Table {
		
		private static BattleRules instance;

		public static BattleRules Instance {
			get {
				if ( instance == null )
					instance = LocalDatabase.CreateTable<BattleRules>();
				return instance;
			}
		}
		public static void ClearInstance() { instance = null; }

		public string fieldName;
		public float maxWaitTime = 5f;
		public int maxParticleNum;
		public long hunterDamageTakenCap = 99999;
		public long monsterDamageTakenCap = 99999;
		public long hunterPoisonDamageMax;
		public long monsterPoisonDamageMax;
		public long monsterFeaverDamageMax;
		public int heartEffectMaxNum;
		public int dispHunterAura2DLevel;
		public AIRule[] aiRules;
		public EnchantLvRule[] enchantLvRules;
		public int sendCommandFrameInterval;

		// 発動条件(ハート)などは20%を１レベルとして設定する
		public int heartChanceX = 20;
		public int heartChanceY = 1;
		public int heartChanceZ = 200;

		public int needComboCountForSpAttack = 3;
		public float calcDamageMagicNumberAlpha = 10;
		public float calcDamageMagicNumberBeta = 1;
		public float calcDamageMagicNumberGamma = 0.1f;
		public int hunterRecoverHPRate = 30;
		public int hunterRecoverHPMin = 1;

		public int holdingMaxCount = 3;
		/// <summary>
		/// The defaults give four grades, 0 to 3; the GetHolding methods clamp to the array length,
		/// not to holdingMaxCount.
		/// </summary>
		public int[] holdingDamageMultiply = new int[]{100, 200, 400, 700};
		public int[] holdingStunMultiply = new int[]{100, 200, 400, 700};
		public int[] holdingAngryMultiply = new int[]{100, 200, 400, 700};
		public float captureLimitTime = 3;
		public int capturedDamage = 10;
		public float justGuardAcceptTime = 0.2f;
		public float justCounterAcceptTime = 0.2f;

		public int needComboCountForCombineGearBurst = 50;
		public float chantTimeForCombineGearBurst = 5;

		[Serializable]
		public class CounterRule {
			public int remainHP;
			public int counterRate;
		}

		public int counterDamageRate = 100;
		public int counterStunRate = 100;
		public int counterAngryRate = 100;
		public int[] counterHeartRateByAlives = new int[]{100, 100, 100, 100};

		// 混乱状態パターン
		[Serializable]
		public class HeartRule {
			public int[] pattern;
		}

		/// <summary>
		/// The defaults sum to 100.
		/// </summary>
		public int[] confusionActionProbabilities = new int[]{40, 30, 30};
		public int confusionGearBurstProbability = 30;
		public float confusionGuardTimeMin = 0.5f;
		public float confusionGuardTimeMax = 2.0f;
		public float confusionActionInterval = 0.5f;
		public int confusionActivityLv = 1;

		public float defaultStunTime = 5f;
		public int stunGaugeMax = 10000;
		public float defaultAngryTime = 5f;
		public int angryGaugeMax = 10000;
		public int reduceAngryGaugePer = 100;

		public int scorePerGuard = 7;
		public int scorePerJustGuard = 10;
		public int scoreRevise1 = 100;
		public int scoreRevise2 = 1000;
		public int scoreRevise3 = 100;
		public int scoreRevise4 = 1000;

		public float heartParamAlpha = 0.005f;	// L関連("L*(heart/frame)^2")
		public float heartParamBeta = 0.01f;	// ハートを獲得してからCloseになるまで
		public float heartParamGamma = 0.10f;

		public float dispMyHunterDamageSize = 1f;
		public float dispOtherHunterDamageSize = 0.5f;
		public float dispFinishHunterDamageSize = 5f;

		public int dropCoinLv2 = 1000;
		public int dropCoinLv3 = 3000;

		public float finishTimeScale = 0.4f;
		public float finishDuration = 1f;
		public int alertIntervalEscapeMonster = 10;

		public float intervalAuraHeal = 1f;
		public float auraSignTime = 1f;

		public int defaultChainComboMaxGearCount = 6;

		public int npcBiAttackMin = 4;

		// NPCハンターAI: 残りHPの区切り(AIRuleのcounterRateHP100/75/50/25)とその区間のカウンター率、
		// ガード率の上限[0]/下限[1]、プレイヤーのガード成功数ごとの加算。
		// The rules asset gives these; only the HP steps are known from the code, the other defaults are neutral.
		public float[] npcCounterRange = new float[]{1f, 0.75f, 0.5f, 0.25f};
		public int[] npcCounterProbability = new int[]{0, 0, 0, 0};
		public int[] npcJustGuardLimit = new int[]{100, 0};
		public int[] npcNormalGuardLimit = new int[]{100, 0};
		public int[] plyJGSuccess = new int[]{0, 0};
		public int[] plyNGSuccess = new int[]{0, 0};

		public int defaultEnchantBaseValue = 100;

		public TimeBonusRule[] timeBonusRules;

		public Color[] playerColor;

		public int maxMultiBuffNum = 5;
		public int resistUp = 3;

		[Serializable]
		public class TimeBonusRule {
			public int id;
			public string icon;
			public string gauge;
		}

		public float conditionTimeCut = 0.9f;
		public float conditionTimeMin = 1f;

		[Serializable]
		public class EnchantLvRule {
			public int level;
			public int rate;
		}

		[Serializable]
		public class AIRule {
			public int guardRate;
			public int justGuardRate;
			public int counterRateHP100;
			public int counterRateHP75;
			public int counterRateHP50;
			public int counterRateHP25;
			public int justCounterRate;
			public int tappingAttackRate;
			public int biAttackMin;
			public float maxGuardTime = 10;
		}

		public float hunterBaseScale = 0.05f;
		public float monsterBaseScale = 0.035f;

		/// <summary>
		/// Grade is clamped to the array bounds, so with the defaults grade 5 reads 700 and -1
		/// reads 100; the array must not be empty.
		/// </summary>
		public int GetHoldingDamageMultiply( int grade ) {
			var maxGrade = this.holdingDamageMultiply.Length-1;
			var savedGrade = Mathf.Clamp( grade, 0, maxGrade );
			return this.holdingDamageMultiply[savedGrade];
		}

		public int GetHoldingStunMultiply( int grade ) {
			var maxGrade = this.holdingStunMultiply.Length-1;
			var savedGrade = Mathf.Clamp( grade, 0, maxGrade );
			return this.holdingStunMultiply[savedGrade];
		}

		public int GetHoldingAngryMultiply( int grade ) {
			var maxGrade = this.holdingAngryMultiply.Length-1;
			var savedGrade = Mathf.Clamp( grade, 0, maxGrade );
			return this.holdingAngryMultiply[savedGrade];
		}

		/// <summary>
		/// Linear scan that returns the first rule with the id, or null.
		/// </summary>
		public TimeBonusRule GetTimeBonusRule( int id ) {
			foreach ( var rule in this.timeBonusRules ) {
				if ( rule.id == id ) return rule;
			}
			return null;
		}

		/// <summary>
		/// rate is enchant as a whole percent of value: value 200 and enchant 50 give 25. Rules are
		/// walked in array order and the first whose rate is at least that gives the level, so
		/// rules [(1,20),(2,50),(3,100)] yield 2. Past every rule the last level is kept, and a
		/// value of 0 or below or an empty rule list gives 0.
		/// </summary>
		public int GetEnchantLevel( int value, int enchant ) {
			var level = 0;
			if ( value > 0 ) {
				int rate = enchant * 100 / value;
				foreach ( var rule in this.enchantLvRules ) {
					level = rule.level;
					if ( rate <= rule.rate ) break;
				}
			}
			return level;
		}

		/// <summary>
		/// Calls are omitted from builds without UNITY_EDITOR.
		/// </summary>
		[Conditional("UNITY_EDITOR")]
		public static void ImportBattleRulesFromJson( string path ) {
			var table = LocalDatabase.CreateTable<BattleRules>();
			var reader = new System.IO.StreamReader( path );
			var json = SysJsonData.CreateFromJsonText( reader.ReadToEnd() );
			var sheet = json.dictionary["Sheets"].list[0];
			var datas = sheet.dictionary["Datas"];
			// Scalar fields come from the first row of the rules table only.
			JsonUtils.Load( table, JsonUtils.FindTable( datas, "rules" ).list[0] );
			table.aiRules = JsonUtils.Import<AIRule[]>( JsonUtils.FindTable( datas, "aiRules" ) );
			table.enchantLvRules = JsonUtils.Import<EnchantLvRule[]>( JsonUtils.FindTable( datas, "enchantLvRules" ) );
		}
	}
}
