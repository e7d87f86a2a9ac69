/*
 * Holds the running tallies of one shared battle session: item pickups, per-round results and
 * timings, guard and attack counts, gear burst counts, combine participants and hits on target
 * damage values. The static constructor creates the one instance, which callers reach through
 * Instance. Reset clears the tallies at the start of a battle and seeds the target damage values
 * from the achievement data. During play, callers feed it through AcquireItem, SetRoundResult,
 * CheckJustDamage and UpdateMaxChainComboCount. Afterwards they read the comma-joined result
 * strings, GetItems and GetResults.
 */
namespace Rpg.Battle {
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using Simulation;
	using UnityEngine;

	public class BattleContext : IEnumerable {
		private static BattleContext instance = null;
		public int QuestId { get; set; }
		public int Property { get; set; }
		public int RecoverLifePerHeart { get; set; }
		public int rarityEffect = 1;
		public int weaponId;
		public float RoundStartTime { get; set; }
		public float NowQuestTime { get; set; }
		public long Score { get; set; }
		public int ClearTime { get; set; }
		public int HasCoinSum { get; set; }

		public int HasGearNum { get; set; }
		public int MaxGearRarity { get; set; }

		/// <summary>
		/// Each of these Disp*Level getters maps the highest rarity seen to a tier from 0 to 2 for
		/// gear, soul, orb and recipe. A rarity of 2 gives 0, 3 gives 1, and 4 or more gives 2.
		/// </summary>
		public int DispGearLevel {
			get { return ConvertRarity2Level(MaxGearRarity); }
		}

		public int HasSoulNum { get; set; }
		public int MaxSoulRarity { get; set; }

		public int DispSoulLevel {
			get { return ConvertRarity2Level(MaxSoulRarity); }
		}

		public int HasOrbNum { get; set; }
		public int MaxOrbRarity { get; set; }

		public int DispOrbLevel {
			get { return ConvertRarity2Level(MaxOrbRarity); }
		}

		public int HasRecipeNum { get; set; }
		public int MaxRecipeRarity { get; set; }

		public int DispRecipeLevel {
			get { return ConvertRarity2Level(MaxRecipeRarity); }
		}

		public int HasEggNum { get; set; }
		public int ArrivalWave { get; set; }
		public int KillMonster { get; set; }
		public int MaxEggRarity { get; set; }

		/// <summary>
		/// Each entry pairs an item id with the tier computed when it was picked up. HasMiscNum is
		/// its count, and GetItems returns its ids.
		/// </summary>
		private List<Tuple<int, int>> dropItemList = new List<Tuple<int, int>>();
		private List<int> roundResultList = new List<int>();
		private List<Tuple<int, long>> monsterStatsList = new List<Tuple<int, long>>();
		/// <summary>
		/// Keys are the target damage values seeded by Reset, and values count exact hits on them.
		/// CheckJustDamage never adds a damage that was not seeded.
		/// </summary>
		private Dictionary<long, int> justDamageDict = new Dictionary<long, int>();
		/// <summary>
		/// Both arrays have one slot per GearType name and are indexed by the enum's integer value.
		/// GetCombineInfo therefore relies on GearType values running from 0 to the name count
		/// minus 1.
		/// </summary>
		private int[] invokeGearBurstNum = new int[System.Enum.GetNames(typeof(GearType)).Length];
		private CombineInfo[] combineInfos = new CombineInfo[System.Enum.GetNames(typeof(GearType)).Length];

		/// <summary>
		/// Eggs use a scale shifted up by one: rarity 3 gives 0, 4 gives 1, and 5 or more gives 2.
		/// </summary>
		public int DispEggLevel {
			get { return ConvertEggRarity2Level(MaxEggRarity); }
		}

		public int HasMiscNum {
			get { return dropItemList.Count; }
		}

		public int DispMiscLevel {
			get { return Mathf.Max(DispGearLevel, DispSoulLevel, DispOrbLevel, DispRecipeLevel, DispEggLevel); }
		}

		public int MonsterAttackedNum { get; set; }
		public int HammerSpinNum { get; set; }
		// プレイヤーのガード記録(NPCハンターのAIが読む)
		public int GuardSuccessNum { get; set; }
		public int JustGuardSuccessNum { get; set; }
		public int GuardFailureNum { get; set; }
		public int AttackCount { get; set; }
		/// <summary>
		/// Returns the live array rather than a copy, so callers update slots directly and Reset
		/// zeroes it in place.
		/// </summary>
		public int[] InvokeGearBurstNum { get { return invokeGearBurstNum; } }

		/// <summary>
		/// Flattens the dictionary into key,count pairs in one list. For example, target 100 hit
		/// twice and target 250 never hit give "100,2,250,0".
		/// </summary>
		public string ResultJustDamages {
			get {
				StringBuilder sb = new StringBuilder();
				foreach (var pair in justDamageDict) {
					if (sb.Length > 0) {
						sb.Append(",");
					}
					sb.Append(pair.Key);
					sb.Append(",");
					sb.Append(pair.Value);
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Lists one clear time in milliseconds for each SetRoundResult call, in round order.
		/// ResultTotalDamages lists the matching damage totals in the same order.
		/// </summary>
		public string ResultClearTimes {
			get {
				StringBuilder sb = new StringBuilder();
				foreach (var wave_stats in monsterStatsList) {
					if (sb.Length > 0) {
						sb.Append(",");
					}
					sb.Append(wave_stats.Value1);
				}
				return sb.ToString();
			}
		}

		public string ResultTotalDamages {
			get {
				StringBuilder sb = new StringBuilder();
				foreach (var wave_stats in monsterStatsList) {
					if (sb.Length > 0) {
						sb.Append(",");
					}
					sb.Append(wave_stats.Value2);
				}
				return sb.ToString();
			}
		}

		public int MaxChainComboCount { get; private set; }
		public bool IsEnableAuto { get; set; }
		public bool IsAutoMode { get; set; }
		public bool HideHunterEffectExceptSelf { get; set; }
		public bool HideGearBurstCutin { get; set; }
		public bool HideGearUpDownEffect { get; set; }

		private BattleContext () {
			for ( int i = 0; i < combineInfos.Length; ++i ) {
				combineInfos[i] = new CombineInfo();
			}
		}

		/// <summary>
		/// Clears the battle tallies but leaves QuestId, Property, rarityEffect, weaponId and the
		/// auto and display flags unchanged between battles. Each justDamage value becomes a key
		/// with a zero count, and duplicate values collapse into a single key.
		/// </summary>
		public void Reset ( SimJsonBattleAchievement achievement ) {
			this.RecoverLifePerHeart = 0;
			this.RoundStartTime = 0f;
			this.NowQuestTime = 0f;
			this.Score = 0;
			this.HasCoinSum = 0;
			this.MaxGearRarity = this.HasGearNum = 0;
			this.MaxSoulRarity = this.HasSoulNum = 0;
			this.MaxOrbRarity = this.HasOrbNum = 0;
			this.MaxRecipeRarity = this.HasRecipeNum = 0;
			this.MaxEggRarity = this.HasEggNum = 0;
			this.ArrivalWave = 0;
			this.KillMonster = 0;
			this.MonsterAttackedNum = 0;
			this.HammerSpinNum = 0;
			this.GuardSuccessNum = this.JustGuardSuccessNum = this.GuardFailureNum = 0;
			this.AttackCount = 0;
			for ( int i = 0; i < this.InvokeGearBurstNum.Length; ++i ) {
				this.InvokeGearBurstNum[i] = 0;
			}
			this.MaxChainComboCount = 0;
			this.dropItemList.Clear();
			this.roundResultList.Clear();
			this.monsterStatsList.Clear();
			this.justDamageDict.Clear();
			if ( achievement.justDamage != null && achievement.justDamage.Length > 0 ) {
				foreach ( var damage in achievement.justDamage ) {
					this.justDamageDict[damage] = 0;
				}
			}
			foreach ( var ci in this.combineInfos ) {
				ci.Clear();
			}
		}

		public void UpdateMaxChainComboCount ( int comboCount ) {
			if ( this.MaxChainComboCount < comboCount ) {
				this.MaxChainComboCount = comboCount;
			}
		}

		public void AcquireItem ( int itemId, int rarity ) {
			// The id's leading digits choose the rarity scale. For example, 80000123 / 10000000 is
			// 8, so that id is tiered on the egg scale, while any other type uses the general
			// scale.
			var itemType = itemId / 10000000;
			switch ( itemType ) {
				case 8:
					this.dropItemList.Add( new Tuple<int, int>( itemId, this.ConvertEggRarity2Level( rarity ) ) );
					break;
				default:
					this.dropItemList.Add( new Tuple<int, int>( itemId, this.ConvertRarity2Level( rarity ) ) );
					break;
			}
		}

		public void SetRoundResult ( int result, long totalDamage ) {
			// Elapsed quest time since RoundStartTime is truncated to whole milliseconds, so 12.5
			// minus 10.0 gives 2500. This method leaves RoundStartTime unchanged, so the next
			// round is timed from whatever value it holds at that point.
			var clearTime = (int)( ( this.NowQuestTime - this.RoundStartTime ) * 1000f );
			this.roundResultList.Add( result );
			this.monsterStatsList.Add( new Tuple<int, long>( clearTime, totalDamage ) );
		}

		public CombineInfo GetCombineInfo ( GearType gearType ) {
			return this.combineInfos[( int )gearType];
		}

		public int[] GetItems () {
			return this.dropItemList.Select( p => p.Value1 ).ToArray();
		}

		public int[] GetResults () {
			return this.roundResultList.ToArray();
		}

		/// <summary>
		/// Yields the stored id-and-tier pairs as untyped objects, in pickup order.
		/// </summary>
		public IEnumerator GetEnumerator () {
			foreach ( var itemInfo in this.dropItemList ) {
				yield return itemInfo;
			}
		}

		public void CheckJustDamage ( long damage ) {
			// Only damage values seeded by Reset are counted; any other value is ignored.
			if ( this.justDamageDict.ContainsKey( damage ) ) {
				this.justDamageDict[damage]++;
			}
		}

		private int ConvertRarity2Level ( int rarity ) {
			return ( rarity < 3 ) ? 0 : ( rarity < 4 ) ? 1 : 2;
		}

		private int ConvertEggRarity2Level ( int rarity ) {
			return ( rarity < 4 ) ? 0 : ( rarity < 5 ) ? 1 : 2;
		}

		/// <summary>
		/// Records one combine for each gear type. An invokerId of -1 marks an empty record, and
		/// the joiner list starts with room for four ids.
		/// </summary>
		public class CombineInfo {
			public int invokerId;
			public List<int> joinerIdList;

			public CombineInfo () {
				this.joinerIdList = new List<int>( 4 );
				this.Clear();
			}

			public void Clear () {
				this.invokerId = -1;
				this.joinerIdList.Clear();
			}
		}

		public static BattleContext Instance { get; private set; }
		/// <summary>
		/// The private constructor fills every combineInfos slot, so GetCombineInfo does not return
		/// null for an index inside the array.
		/// </summary>
		static BattleContext () {
			BattleContext.Instance = new BattleContext();
		}

		private int defaultFrameRate = 30;
		public int DefaultFrameRate { get { return this.defaultFrameRate; } }
	}
}
