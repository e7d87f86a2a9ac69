/*
 * Holds the battle-wide rules for one quest: which contest mode applies, stage progression, the
 * chain-combo counters, and the integer formulas for damage, damage caps, skill values, costs,
 * scores and random rolls. The constructor reads the quest's parameter data and the global base
 * data once. GetStageSpecs then advances the stage counter as it is enumerated. The damage
 * formulas share three fixed-point constants filled from BattleRules. CalcMonsterDamage and
 * CalcGearBurstDamage also read the current combo gear count through RpgComboTable. Percentages
 * are carried as integers divided by 100 or 10000.
 */
using UnityEngine;
using System.Diagnostics;
using System;
using System.Linq;
using System.Collections.Generic;

using DRAROTEC;
using Simulation;
using Rpg;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	public class BattleJudgment
	{
		/// <summary>
		/// These are defaults only; the constructor overwrites all three with the BattleRules
		/// values times 100, so a rules value of 7.0 becomes 700.
		/// </summary>
		public long fixedDamageMagicNumberAlpha = 700;
		public long fixedDamageMagicNumberBeta = 30;
		public long fixedDamageMagicNumberGamma = 30;

		//++ Field ++//
		SimJsonBattleParameterData		battleData;
		/// <summary>
		/// Current chain combo, capped through the ChainComboCount setter.
		/// </summary>
		int								chainComboCount;
		int								chainComboGearCount;
		/// <summary>
		/// Index of the highest usable combo table; -1 when no tables exist.
		/// </summary>
		int								chainComboMaxGearCount;
		int								nowStage;
		int								maxStage;

		/// <summary>
		/// Seeded generator used only by PlayRouletteWithSeed; the other rolls in this class use
		/// UnityEngine.Random.
		/// </summary>
		System.Random					random;
		int								randSeed;


		//++ Property ++//
		public SimJsonBattleParameterData BattleData{ get{ return battleData; } }

		public SimJsonBattleMonsterSet[] MonsterSets{ get{ return (battleData != null) ? battleData.battleMonsterSet : null; } }

		public int NowStage{ get{ return nowStage; } }

		public int MaxStage{ get{ return maxStage; } }

		public bool IsSimulation { get; private set; }

		public bool IsPvP{ get; private set; }

		public SimJsonPvPRivalQuestData PvPRivalQuestData{ get{ return (battleData != null) ? battleData.pvpRivalQuestData : null; } }

		public bool IsGvG{ get; private set; }

		public bool IsFeat{ get; private set; }

		public bool IsContest{ get{ return IsPvP || IsGvG || IsFeat; } }

		public SimJsonGvGRegulationData[] GvGRegulations{ get{ return (battleData != null) ? battleData.gvgRegulation : null; } }

		public int AllowMonsterEscapeNum{ get{ return (battleData != null) ? battleData.allowMonsterEscapeNum : 0; } }

		public int Difficulty{ get; private set; }


		public int ChainComboCount
		{
			get { return chainComboCount; }
			// The setter clamps against the current ChainComboMaxCount, and a later change to the
			// max gear count does not re-clamp. Set ChainComboMaxGearCount first, or a larger
			// combo is cut to the old limit.
			set { chainComboCount = Mathf.Min(value, ChainComboMaxCount); }
		}

		public int ChainComboMaxCount
		{
			// Combo value at which the top gear table starts; with no tables the gear index is -1
			// and the cap becomes 999.
			get { return (ChainComboMaxGearCount >= 0) ? ChainComboData.Instance.comboTables[ChainComboMaxGearCount].comboMin : 999; }
		}

		public int ChainComboGearCount
		{
			get { return chainComboGearCount; }
			set{ chainComboGearCount = value; }
		}

		public int ChainComboMaxGearCount
		{
			get{ return chainComboMaxGearCount; }
			set
			{ 
				RpgComboTable[] tables = ChainComboData.Instance.comboTables;
				int max = (tables != null)? tables.Length : 0;
				// Clamps to the last table index: with 4 tables, value 5 becomes 3; with none, it
				// becomes -1.
				chainComboMaxGearCount = Mathf.Min(value, max-1);
			}
		}


		public long HunterAdditionalDamageCap { get; set; }

		public long MonsterAdditionalDamageCap { get; set; }

		public int RandSeed
		{
			get{ return randSeed; }
			// Replacing the seed rebuilds the generator, so the seeded sequence restarts from its
			// first draw.
			set{ randSeed = value; random = new System.Random(randSeed); }
		}


		//++ Method ++//
		public BattleJudgment( int difficulty, SimJsonBattleParameterData battleData )
		{
			BattleRules rules = BattleRules.Instance;

			this.Difficulty = difficulty;
			// Seed 0 makes seeded rolls repeat identically until a caller assigns a new seed.
			this.RandSeed = 0;
			// Requests gear index 5; the setter lowers it if fewer than six combo tables exist.
			this.ChainComboMaxGearCount = 5;

			this.fixedDamageMagicNumberAlpha = (long)( rules.calcDamageMagicNumberAlpha * 100 );
			this.fixedDamageMagicNumberBeta  = (long)( rules.calcDamageMagicNumberBeta * 100 );
			this.fixedDamageMagicNumberGamma = (long)( rules.calcDamageMagicNumberGamma * 100 );

			this.battleData = battleData;
			if( battleData != null && SimParamManager.jsonGameBaseData != null )
			{
				SimJsonQuestBaseData[] pvpQuestData = SimParamManager.jsonGameBaseData.pvpQuestData;
				// Array.FindIndex throws on a null array, so base data with null pvpQuestData or
				// contestQuestData fails here.
				this.IsPvP		= Array.FindIndex( pvpQuestData, (p) => p.questId == battleData.questId ) >= 0;

				SimJsonQuestBaseData[] contestQuestData = SimParamManager.jsonGameBaseData.contestQuestData;
				this.IsFeat = Array.FindIndex( contestQuestData, (p) => p.questId == battleData.questId ) >= 0;

				this.IsGvG		= battleData.isGvG;
				this.IsSimulation = battleData.isSimulation;
			}
			else
			{
				this.IsPvP		= false;
				this.IsGvG		= false;
				this.IsFeat		= false;
				this.IsSimulation = false;
			}

			// A quest without monster sets still counts as one stage, so GetStageSpecs yields once
			// with a null monster set.
			if( this.MonsterSets != null && this.MonsterSets.Length > 0 )
			{
				this.maxStage = this.MonsterSets.Length;
				this.nowStage = 0;
			}
			else
			{
				this.maxStage = 1;
				this.nowStage = 0;
			}
		}

		/// <summary>
		/// The whole call is compiled out unless DRAROTEC_DEBUG is defined, so it has no effect in
		/// other builds.
		/// </summary>
		[Conditional("DRAROTEC_DEBUG")]
		public void SetChainComboCount( int count )
		{
			this.ChainComboCount = count;
		}

		public enum StageType
		{
			StageBattle,
			BossBattle,
			ContestBattle,
		}

		public class StageSpec
		{
			public StageType					stageType;

			public SimJsonBattleMonsterSet		monsterSet;

			public bool							isBoss;
		}


		/// <returns>The stage specs.</returns>
		public IEnumerable<StageSpec> GetStageSpecs()
		{
			// Lazy: nowStage advances only as the caller pulls items, and nothing resets it. A
			// second enumeration continues from where the first stopped, and an exhausted one
			// yields nothing.
			while( nowStage < maxStage )
			{
				SimJsonBattleMonsterSet     monsterSet = (MonsterSets != null && nowStage < MonsterSets.Length) ? MonsterSets[ nowStage ] : null;
				StageSpec ss = new StageSpec();
				// Contest modes override the set's boss flag for stageType, while isBoss still
				// mirrors the set.
				ss.stageType	= (IsContest)				? StageType.ContestBattle
									: (monsterSet != null) ? (monsterSet.isBoss ? StageType.BossBattle : StageType.StageBattle)
                                    : StageType.StageBattle;
				ss.monsterSet = monsterSet;
				ss.isBoss = (monsterSet != null) ? monsterSet.isBoss : false;

				nowStage++;
				yield return ss;
			}
		}


		public bool IsEnableSpAttack( int firstComboCount )
		{
			BattleRules rules = BattleRules.Instance;

			// needComboCountForSpAttack from BattleRules is an inclusive threshold.
			return (firstComboCount >= rules.needComboCountForSpAttack);
		}

		public bool IsEnableCombineGearBurst( SimJsonGearBurstBaseData baseData )
		{
			if( baseData == null ) return false;
			BattleRules rules = BattleRules.Instance;
			// Only effects using formula 11 qualify; CalcDamageExp case 11 is the one that
			// switches on isCombine.
			return	( ChainComboCount >= rules.needComboCountForCombineGearBurst
				&&	  baseData.damageExp == 11 );
		}



		public long CalcHunterScore( Hunter hunter )
		{
			BattleRules rules = BattleRules.Instance;
			HunterStatus status = hunter.Status;

			long score = status.TotalRecover	* rules.scoreRevise1;
			score		+= (long)status.TotalGuard	* rules.scoreRevise2;
			score		+= (long)status.TotalStun		* rules.scoreRevise3 /100;
			score		+= status.TotalDamageNum* rules.scoreRevise4;
			// Difficulty scales only the weighted activity sum; damage is then added as a
			// percentage from the profile's revise, so revise 120 adds 1.2 × TotalDamage. Only the
			// stun term is divided by 100.
			score		= Difficulty * score + status.TotalDamage*status.Profile.option.revise/100;

			SysDebug.Log( "Hunter Score [" + hunter.Id + "] :" + score );
			SysDebug.Log( "TotalDamage  \t:" + status.TotalDamage );
			SysDebug.Log( "TotalRecover \t:" + status.TotalRecover );
			SysDebug.Log( "TotalGuard  \t:" + status.TotalGuard );
			SysDebug.Log( "TotalStun    \t:" + status.TotalStun );
			SysDebug.Log( "TotalDmgNum\t:" + status.TotalDamageNum );

			return score;
		}




		/// <summary>
		/// Turns an effect's formula id exp and its integer parameters into a value. success goes
		/// false only when the check fails for ids 103, 104, 133 or 115-117. directDamage is set
		/// for ids 105 and 118-130. Unknown ids return param1.
		/// </summary>
		public long CalcDamageExp( out bool success, out bool directDamage, BattleMaster battleMaster, Hunter hunter, Monster monster, int exp, int param1, int param2, int param3, int param4, bool isCombine )
		{
			AttrDamageType attrDamage = AttrDamageType.None;
			success = true;
			directDamage = false;
			
			long result = 0;
			switch( exp )
			{
			// A weighted mix of the hunter's power and its attribute power against this monster's
			// attribute; ids 2 and 132 compute the same value.
			case 2: result = hunter.Power(battleMaster,monster) * param1 + GetPower4MonsterAttribute(battleMaster, hunter,monster, out attrDamage) * param2; break;
			case 3: result = param1 + hunter.Status.Profile.hunterData.weapon.level * param2; break;
			case 4: result = param1 + hunter.Power(battleMaster,monster) * param2; break;
			case 5: result = param1 + GetPower4MonsterAttribute(battleMaster, hunter,monster, out attrDamage) * param2; break;
			case 11: result = isCombine ? param2 + hunter.Power(battleMaster,monster) * param3 : param1; break;
			// Ids 12-17 each test one monster classis value, 1 to 6 in order. On a match the
			// gauntlet level is scaled by param3, otherwise by param2, and param1 is added.
			case 12: result = ( monster.Status.Profile.baseData.classis == 1 )	? param1 + hunter.Status.Profile.hunterData.gauntlet.level * param3 : param1 + hunter.Status.Profile.hunterData.gauntlet.level * param2; break;
			case 13: result = ( monster.Status.Profile.baseData.classis == 2)	? param1 + hunter.Status.Profile.hunterData.gauntlet.level * param3 : param1 + hunter.Status.Profile.hunterData.gauntlet.level * param2; break;
			case 14: result = ( monster.Status.Profile.baseData.classis == 3)	? param1 + hunter.Status.Profile.hunterData.gauntlet.level * param3 : param1 + hunter.Status.Profile.hunterData.gauntlet.level * param2; break;
			case 15: result = ( monster.Status.Profile.baseData.classis == 4)	? param1 + hunter.Status.Profile.hunterData.gauntlet.level * param3 : param1 + hunter.Status.Profile.hunterData.gauntlet.level * param2; break;
			case 16: result = ( monster.Status.Profile.baseData.classis == 5)	? param1 + hunter.Status.Profile.hunterData.gauntlet.level * param3 : param1 + hunter.Status.Profile.hunterData.gauntlet.level * param2; break;
			case 17: result = ( monster.Status.Profile.baseData.classis == 6)	? param1 + hunter.Status.Profile.hunterData.gauntlet.level * param3 : param1 + hunter.Status.Profile.hunterData.gauntlet.level * param2; break;
			// param1 is a percent of the current chain combo: combo 40 and param1 250 give 100.
			case 101: result = (long)ChainComboCount * (long)param1 / 100; break;

			case 102: result = param2; break;
			case 103: if( monster.Status.Profile.baseData.fgType == 2 ) result = param1; else { success = false; result = 0; } break;
			case 104: if( monster.Status.Profile.baseData.fgType == 1 ) result = param1; else { success = false; result = 0; } break;
			case 133: if( monster.Status.Profile.baseData.fgType == 3 ) result = param1; else { success = false; result = 0; } break;
			case 105: directDamage = true; result = param1; break;
			case 110: result = monster.Status.GetLifeWithRate( param1, param2 ); break;
			// param1 is divided by the integer life first, so the quotient is truncated before
			// param2 multiplies it; a param1 smaller than the life yields 0.
			case 111: result = (monster.Status.Life != 0 ) ? param1 / monster.Status.Int32Life * param2 : 0; break;
			// Scales missing life as param1 + (MaxLife − Life) × param2 / param3, and returns 0
			// when param3 is 0.
			case 112: result = (param3 != 0 ) ? param1 + (monster.Status.MaxLife - monster.Status.Life) * param2 / param3 : 0; break;
			case 113: int sumLevel = 0; 
				sumLevel	+= hunter.Status.GetBurstGauge(GearType.Weapon);
				sumLevel	+= hunter.Status.GetBurstGauge(GearType.Helmet);
				sumLevel	+= hunter.Status.GetBurstGauge(GearType.Armor);
				sumLevel	+= hunter.Status.GetBurstGauge(GearType.Gauntlet);
				// Burst gauges are summed and treated as a percent: gauges 50, 50, 100 and 0 sum
				// to 200, giving 2 × param1.
				result	= (int)(sumLevel / 100f * param1 );
				break;
			case 114: result = (int)(BattleContext.Instance.HasCoinSum / 100f * param1 ); break;
			case 115: if( monster.Condition.Check(Monster.ConditionFactor.Sleep) ) result = param1; else { success = false; result = 0; } break;
			case 116: if( monster.Condition.Check(Monster.ConditionFactor.Poison) ) result = param1; else { success = false; result = 0; } break;
			case 117: if( monster.Condition.Check(Monster.ConditionFactor.Blind) ) result = param1; else { success = false; result = 0; } break;
			case 118: directDamage = true; result = hunter.Status.Life; break;

			// Ids 119-124 take a percent of current life and 125-130 a percent of max life. Ids
			// 120-124 and 126-130 use param2 instead of param1 when the monster's attribute equals
			// 1 to 5 respectively.
			case 119: directDamage = true; result = monster.Status.GetLifeWithRate( param1		, 100 ); break;
			case 120: directDamage = true; result = monster.Status.GetLifeWithRate( (monster.Attribute == 1) ? param2 : param1, 100 ); break;
			case 121: directDamage = true; result = monster.Status.GetLifeWithRate( (monster.Attribute == 2) ? param2 : param1, 100 ); break;
			case 122: directDamage = true; result = monster.Status.GetLifeWithRate( (monster.Attribute == 3) ? param2 : param1, 100 ); break;
			case 123: directDamage = true; result = monster.Status.GetLifeWithRate( (monster.Attribute == 4) ? param2 : param1, 100 ); break;
			case 124: directDamage = true; result = monster.Status.GetLifeWithRate( (monster.Attribute == 5) ? param2 : param1, 100 ); break;
			case 125: directDamage = true; result = monster.Status.GetMaxLifeWithRate( param1, 100 ); break;
			case 126: directDamage = true; result = monster.Status.GetMaxLifeWithRate( (monster.Attribute == 1) ? param2 : param1, 100 ); break;
			case 127: directDamage = true; result = monster.Status.GetMaxLifeWithRate( (monster.Attribute == 2) ? param2 : param1, 100 ); break;
			case 128: directDamage = true; result = monster.Status.GetMaxLifeWithRate( (monster.Attribute == 3) ? param2 : param1, 100 ); break;
			case 129: directDamage = true; result = monster.Status.GetMaxLifeWithRate( (monster.Attribute == 4) ? param2 : param1, 100 ); break;
			case 130: directDamage = true; result = monster.Status.GetMaxLifeWithRate( (monster.Attribute == 5) ? param2 : param1, 100 ); break;
			case 131: result = ( monster.Condition.Check(Monster.ConditionFactor.Angry) ) ? param2 : param1; break;
			case 132: result = hunter.Power(battleMaster,monster) * param1 + GetPower4MonsterAttribute(battleMaster, hunter,monster, out attrDamage) * param2; break;
			default : result = param1; break;
			}
			
			return result;
		}
		
		public int CalcConsumption( Hunter hunter, Monster monster, int exp, int param1, int param2, int param3, int param4 )
		{
			switch( exp )
			{
			case 105:	return 50;
			// GetMaxLifeWithRate is called with param1 over a base of 10000, and the long result
			// is clamped to int.MaxValue before narrowing.
			case 102:	long consumption = hunter.Status.GetMaxLifeWithRate(param1, 10000);
						return (consumption > int.MaxValue)? int.MaxValue : (int)consumption;
			case 113:	return 0;
			// Id 114 costs the whole coin sum, which CalcDamageExp case 114 also reads.
			case 114:	return BattleContext.Instance.HasCoinSum;
			default :	return 0;
			}
		}

		public int SelectWithRoulette( params int[] rates )
		{
			// Unity's integer Range excludes the maximum, so the roll is 1 to 99. Rates
			// accumulate: rates 30 and 50 pick index 0 for rolls 1-30 and index 1 for rolls 31-80,
			// and higher rolls fall through to -1.
			int roulette = UnityEngine.Random.Range(1,100);
			int rate = 0;
			for (int i = 0; i < rates.Length; i++)
			{
				rate += rates[i];
				if( roulette <= rate )
				{
					return i;
				}
			}
			
			return -1;
		}
		
		public int SelectWithRoulettePrecision( params int[] rates )
		{
			// Same cumulative pick on a roll of 1 to 9999, so rates are in hundredths of a
			// percent.
			int roulette = UnityEngine.Random.Range(1,10000);
			int rate = 0;
			for (int i = 0; i < rates.Length; i++)
			{
				rate += rates[i];
				if( roulette <= rate )
				{
					return i;
				}
			}
			
			return -1;
		}
		
		public int PlayRoulette()
		{
			// Returns 1 to 9999 from the unseeded Unity generator.
			return UnityEngine.Random.Range(1,10000);
		}

		public int PlayRouletteWithSeed()
		{
			// Returns 1 to 10000 from the seeded generator, so results replay for a given
			// RandSeed.
			return random.Next(0, 10000) + 1;
		}


		public bool DecideWithRoulette( int roulette, int rate, int reduce=0 )
		{
			// rate is a percent compared against a roll of up to 10000, and reduce lowers it by a
			// percent of itself. Rate 30 passes rolls up to 3000, and with reduce 20 rolls up to
			// 2400.
			return ( roulette <= rate * (100 - reduce) );
		}
		
		public bool DecideWithRoulette( int rate )
		{
			return DecideWithRoulette( PlayRoulette(), rate, 0 );
		}
		
		public long CalcHunterDamage( BattleMaster battleMaster, Monster monster, Hunter hunter, int attribute, int damageRate, bool isCritical )
		{
			// Attribute 0 means the attack uses the monster's own attribute; values outside 1-5
			// leave attrDef at 0.
			if( attribute == 0 ) attribute = monster.Attribute;

			// hunterDef to monsterPower
			int defence   = hunter.Defence(battleMaster,monster);
			int attrDef = 0;
			switch( attribute )
			{
			case 1 : attrDef = hunter.DefFire(battleMaster,monster); break;
			case 2 : attrDef = hunter.DefWater(battleMaster,monster); break;
			case 3 : attrDef = hunter.DefWood(battleMaster,monster); break;
			case 4 : attrDef = hunter.DefLight(battleMaster,monster); break;
			case 5 : attrDef = hunter.DefDark(battleMaster,monster); break;
			}
			
			if( isCritical )
			{
				// A critical hit halves both defences, with integer truncation, before the formula
				// runs.
				defence /= 2;
				attrDef /= 2;
			}
			
			long damage = (long)monster.Power(battleMaster,hunter) * damageRate /100;
			// Shared defence curve: power × alpha / (100 × defence + alpha), minus flat defence
			// terms. With power 1000, alpha 700, beta 30, gamma 30, defence 10 and attrDef 0, this
			// gives 1000 × 700 / 1700 = 411, minus 300 / 100 = 3, for 408.
			damage =  damage * fixedDamageMagicNumberAlpha / ( 100 * defence + fixedDamageMagicNumberAlpha )
					- ( defence * fixedDamageMagicNumberBeta + attrDef * fixedDamageMagicNumberGamma ) / 100;
			
			// Range(0, 11) yields 0-10, so damage is scaled by 95% to 105%: 408 becomes 387 to
			// 428.
			int rand = 95 + UnityEngine.Random.Range( 0, 11 );
            
			damage = damage * rand / 100;
			
			return damage;
		}
		
		
		public long CalcMonsterDamage( BattleMaster battleMaster,Hunter hunter, Monster monster, long lpow, int damageRate, bool isCritical )
		{
			int defence   = monster.Defence(battleMaster, hunter);
			int defenceParts = GetAttackPartDefence( hunter, monster );

			if( isCritical )
			{
				defence /= 2;
				// On a critical hit, a weak-part value below 100 is raised to 100, so a resistant
				// part cannot lower it.
				if( defenceParts < 100 ) defenceParts = 100;
			}
			
			long damage = lpow * damageRate /100;
			damage =  damage * fixedDamageMagicNumberAlpha / ( 100 * defence + fixedDamageMagicNumberAlpha )
					- defence * fixedDamageMagicNumberBeta / 100;
			
			int rand = 95 + UnityEngine.Random.Range( 0, 11 );
			
			// One division by 100000 removes the percent scales of defenceParts and rand and a
			// tenfold bonus. Parts 100, roll 100 and bonus 10 leave damage unchanged, while bonus
			// 15 multiplies it by 1.5.
			long cdamage = damage*defenceParts*rand*RpgComboTable.GetTable(ChainComboGearCount).bonus;
			damage = cdamage / 100000;
			
			return damage;
		}

		public long CalcGearBurstDamage( BattleMaster battleMaster,Hunter hunter, Monster monster, long lpow, int attr )
		{
			int attri = monster.Attribute;
			// Attribute affinity on the raw power: attack 1 doubles against 3 and halves against
			// 2. Attack 2 doubles against 1 and halves against 3, and attack 3 doubles against 2
			// and halves against 1. Attacks 4 and 5 only double against each other. Halving
			// truncates.
			switch( attr )
			{
			case 1 : if     ( attri == 3 ) lpow*=2;
					 else if( attri == 2 ) lpow/=2;
					 break;
			case 2 : if     ( attri == 1 ) lpow*=2;
					 else if( attri == 3 ) lpow/=2;
					 break;
			case 3 : if     ( attri == 2 ) lpow*=2;
					 else if( attri == 1 ) lpow/=2;
					 break;
			case 4 : if     ( attri == 5 ) lpow*=2;
					 break;
			case 5 : if     ( attri == 4 ) lpow*=2;
					 break;
			}
			
			int defence   = monster.Defence(battleMaster, hunter);
			int defenceParts = GetAttackPartDefence( hunter, monster );
			
			// Same defence curve as the other damage methods, but with no damageRate, critical
			// handling or attribute-defence term.
			long damage = lpow * fixedDamageMagicNumberAlpha / ( 100 * defence + fixedDamageMagicNumberAlpha )
						- defence * fixedDamageMagicNumberBeta / 100;
			
			int rand = 95 + UnityEngine.Random.Range( 0, 11 );
			
			damage = damage * defenceParts * rand * RpgComboTable.GetTable(ChainComboGearCount).bonus / 100000;
			
			return damage;
		}
		

		public long CalcEnhanceWeaponDamage( BattleMaster battleMaster ,Hunter hunter, Monster monster, long ldamage, BiAttackData.SpecialType spAttack, bool isSpAttack )
		{
			HunterStatus status = hunter.Status;
			switch (spAttack)
			{
				case BiAttackData.SpecialType.BulkAttack:
					if (status.Profile.option.weaponType == BattleWeapon.Bow)
					{
						SimJsonGearAffectBaseData weaponAffect = status.Profile.weaponAffectBaseData;
						if (weaponAffect != null)
						{
							int type = weaponAffect.parameter.affectId;
							// Only a bow's bulk attack is boosted, and only when the weapon's
							// affect id 4, 5 or 6 matches the monster's Poison, Blind or Weak
							// condition. damageParam is a percent, so 150 multiplies damage by
							// 1.5.
							bool isAffect =  (type == 4 && monster.Condition.Check(Monster.ConditionFactor.Poison) )
											|| (type == 5 && monster.Condition.Check(Monster.ConditionFactor.Blind) )
											|| (type == 6 && monster.Condition.Check(Monster.ConditionFactor.Weak) );
							if (isAffect) ldamage = ldamage * weaponAffect.parameter.damageParam / 100;
						}
					}
					break;
			}
			return ldamage;
		}

		public int GetAttackPartDefence( Hunter hunter, Monster monster )
		{
			// Uses the part at the monster's current weak point. The result is a percent, with 100
			// as neutral, that the damage formulas multiply in.
			SimJsonBattleMonsterPartsData partsData = monster.Status.GetPartsData( monster.Status.NowWeakPoint );
			if( partsData != null )
			{
				switch( hunter.Status.Profile.option.weaponType )
				{
				case BattleWeapon.Sword:
				case BattleWeapon.Dagger:	return partsData.defenceCut;
				case BattleWeapon.Lance:	return partsData.defenceTrust;
				case BattleWeapon.Hammer:	return partsData.defenceBlow;
				case BattleWeapon.Bow:		return partsData.defenceArrow;
				}
			}
			
			// No part data, or a weapon type with no column here, gives a neutral 100.
			return 100;
		}
		
		public int GetPower4MonsterAttribute( BattleMaster battleMaster, Hunter hunter, Monster monster, out AttrDamageType attrDamage )
		{
			attrDamage = AttrDamageType.None;
			int power = 0;
			// Each monster attribute reads one fixed hunter attribute power: 1 water, 2 wood, 3
			// fire, 4 dark, 5 light. attrDamage is set only when that power is positive, and
			// negative powers return 0.
			switch( monster.Attribute )
			{
			case 1: power = hunter.PowWater(battleMaster,monster); if( power > 0 ) attrDamage = AttrDamageType.Water; break;
			case 2: power = hunter.PowWood(battleMaster,monster) ; if( power > 0 ) attrDamage = AttrDamageType.Wood; break;
			case 3: power = hunter.PowFire(battleMaster,monster) ; if( power > 0 ) attrDamage = AttrDamageType.Fire; break;
			case 4: power = hunter.PowDark(battleMaster,monster) ; if( power > 0 ) attrDamage = AttrDamageType.Dark; break;
			case 5: power = hunter.PowLight(battleMaster,monster); if( power > 0 ) attrDamage = AttrDamageType.Light; break;
			}
			
			return Mathf.Max( power, 0 );
		}
		
		/// <returns>The weapon gimmick level.</returns>
		public int GetWeaponGimmickLevel( int weaponId )
		{
			if( SimParamManager.jsonGameBaseData != null )
			{
				// Takes the first entry whose weapon_type equals weaponId; returns 0 when there is
				// none or no base data.
				SimJsonGimmickOpenData data = Array.Find(SimParamManager.jsonGameBaseData.gimmickOpenData, (p)=> p.weapon_type == weaponId );
				if( data != null ) return data.open_lv;
			}
			
			return 0;
		}

		/// <returns>The damage cap.</returns>
		/// <param name="baseDamageCap">Base damage cap.</param>
		/// <param name="addDamageCap">Add damage cap.</param>
		public long AddDamageCap( long baseDamageCap, long addDamageCap )
		{
			return baseDamageCap + addDamageCap;
		}
		
		/// <returns>The damage cap.</returns>
		/// <param name="baseDamageCap">Base damage cap.</param>
		public long MultiDamageCap( long baseDamageCap, int multi )
		{
			var result = baseDamageCap * multi;
			return result;
		}
		
		
		public long NowHunterDamageCap( long baseDamageCap=0 )
		{
			// Zero means the BattleRules default; the hunter-wide additional cap is then added.
			if( baseDamageCap == 0 ) baseDamageCap = BattleRules.Instance.hunterDamageTakenCap;
			return AddDamageCap( baseDamageCap, HunterAdditionalDamageCap );
		}

		public long NowMonsterDamageCap( Battler affecter )
		{
			return NowMonsterDamageCap( affecter, BattleRules.Instance.monsterDamageTakenCap );
		}
		 
		public long NowMonsterDamageCap( Battler affecter, long baseDamageCap )
		{
			if( affecter is Hunter )
			{
				Hunter hunter = affecter.Cast<Hunter>();
				// Hunters also add their gear potential value for id 25. Other battlers get only
				// the base plus MonsterAdditionalDamageCap.
				baseDamageCap = AddDamageCap( baseDamageCap, hunter.GearPotential.Affect( 25 ) );
			}
			
			return AddDamageCap( baseDamageCap, MonsterAdditionalDamageCap );
		}

		public long NowMonsterDamageCapByHunterAttack( BattleMaster battleMaster, Hunter hunter, Monster monster, bool isSpAttack, bool isCritical, long baseDamageCap=0 )
		{
			// Unlike NowHunterDamageCap, a zero base stays zero here rather than being replaced by
			// the rules default.
			long result = NowMonsterDamageCap( hunter, baseDamageCap );
			
			// Each Affect result is summed onto the cap. Special and normal attacks read different
			// ability ids, a critical adds one more, and the ids after the branch apply to both.
			if( isSpAttack )
			{
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 64) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 180) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 209) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 231) );
			}
			else
			{
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 103) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 230) );
				if( isCritical ) 
					result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 120) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 179) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 208) );
			}
			
			result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 178) );
			result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 207) );
			result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 229) );
			return result;
			
		}
		
		public long NowMonsterDamageCapByHunterAttack4GB( BattleMaster battleMaster, Hunter hunter, Monster monster, BattleMaster.GearBurstDamageKind kind, long baseDamageCap=0 )
		{
			// Starts from the given base alone, with no gear potential or
			// MonsterAdditionalDamageCap added; kinds other than the four listed return the base
			// unchanged.
			long result = baseDamageCap;
			
			switch( kind )
			{
			case BattleMaster.GearBurstDamageKind.RuneDrive:
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 182) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 211) );
				break;
			case BattleMaster.GearBurstDamageKind.GearBurst:
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 181) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 210) );
				break;
			case BattleMaster.GearBurstDamageKind.Spell:
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 183) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 212) );
				break;
			case BattleMaster.GearBurstDamageKind.Magic:
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 184) );
				result = AddDamageCap( result, hunter.Ability.Affect( battleMaster, hunter, monster, 96, 213) );
				break;
			}
			
			return result;
		}
	}
}
