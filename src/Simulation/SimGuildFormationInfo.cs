/*
 * Builds one summary record per monster position from formation JSON and derives display text and
 * fill ratios from it. Each record holds the wave value, the assigned count, the limit and the
 * rate strings. A record's array index is its position value, so callers look records up with a
 * formation entry's position. CreateInfo and CreatePvPInfo build the array. UpdateInfo and
 * UpdatePvPInfo later refresh only the assigned counts in place, keeping wave, limit and rates
 * from the first build.
 */
using UnityEngine;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
	public class SimGuildFormationInfo
	{
		/// <summary>
		/// Record i takes its wave, limit and rates from monster entry i, and its count from the
		/// formation entries whose position equals i. Count runs inside the iteration, so the
		/// captured i is read before it changes.
		/// </summary>
		public static SimGuildFormationInfo[] CreateInfo (SimJsonGvGFormationList jsonData)
		{
			int num = jsonData.monster.Length;
			var list = new SimGuildFormationInfo[num];
			
			for (var i = 0; i < num; ++i) {
				list [i] = new SimGuildFormationInfo {
					_wave = jsonData.monster [i].wave,
					_num = jsonData.formation.Count (p => p.position == i),
					_limit = jsonData.monster [i].limit,
					_position = (SimGuildMonsterPosition)i,
					_attackRate = jsonData.monster [i].attackRate,
					_hpRate = jsonData.monster [i].hpRate,
				};
			}
			
			return list;
		}
		
		
		public static void UpdateInfo (SimGuildFormationInfo[] infos, SimJsonGvGFormationData[] formation)
		{
			int num = infos.Length;
			
			for (var i = 0; i < num; ++i) {
				infos [i]._num = formation.Count (p => p.position == i);
			}
			
		}
		
		/// <summary>
		/// Unlike CreateInfo, the assigned count comes straight from the monster entry instead of
		/// being counted from formation entries.
		/// </summary>
		public static SimGuildFormationInfo[] CreatePvPInfo (SimJsonPvPFormationList jsonData)
		{
			int num = jsonData.monster.Length;
			var list = new SimGuildFormationInfo[num];
			
			for (var i = 0; i < num; ++i) {
				list [i] = new SimGuildFormationInfo {
					_wave = jsonData.monster [i].wave,
					_num = jsonData.monster [i].num,
					_limit = jsonData.monster [i].limit,
					_position = (SimGuildMonsterPosition)i,
					_attackRate = jsonData.monster [i].attackRate,
					_hpRate = jsonData.monster [i].hpRate,
				};
			}
			
			return list;
		}
		
		public static void UpdatePvPInfo (SimGuildFormationInfo[] infos, SimJsonPvPFormationData[] formation)
		{
			int num = infos.Length;
			
			for (var i = 0; i < num; ++i) {
				// Entries whose monster id is 0 are not counted as assigned.
				infos [i]._num = formation.Count (p => p.position == i && p.monsterId != 0);
			}
			
		}

		public int wave {
			get { return _wave; }
		}
		
		public int num {
			get { return _num; }
		}
		
		/// <summary>
		/// The count after adding one more monster, capped at the limit; with num 4 and limit 4
		/// this stays 4.
		/// </summary>
		public int appendNum {
			get {
				int tmp = num + 1;
				if (tmp > limit) {
					tmp = limit;
				}
				return tmp;
			}
		}
		
		public int limit {
			get { return _limit; }
		}
		
		public SimGuildMonsterPosition position {
			get { return _position; }
		}
		
		public int nPosition {
			get { return (int)position; }
		}
		
		public float ratio {
			get { return calcRatioCore_ (wave, num, limit); }
		}
		
		public float appendRatio {
			// The ratio as it would be with one more monster, so a role-change preview can show
			// the effect.
			get { return calcRatioCore_ (wave, num + 1, limit); }
		}
		
		public string attackRate {
			get { return _attackRate; }
		}
		
		public string hpRate {
			get { return _hpRate; }
		}
		
		
		public string waveString {
			get { return SysTextData.GetText ("formation_wave", wave); }
		}
		
		public string numString {
			get { return num.ToString (); }
		}
		
		public string appendNumString {
			get { return appendNum.ToString (); }
		}
		
		/// <summary>
		/// The General position shows the unlimited text whatever its stored limit is.
		/// </summary>
		public string limitString {
			get {
				if (position == SimGuildMonsterPosition.General) {
					return SysTextData.GetText ("formation_unlimited");
				}
				
				return limit.ToString ();
			}
		}

		
		public string positionString {
			get {
				switch (position) {
				case SimGuildMonsterPosition.Soldier:
					return SysTextData.GetText ("breed_soldier");
					
				case SimGuildMonsterPosition.Guard:
					return SysTextData.GetText ("breed_guard");
					
				case SimGuildMonsterPosition.General:
					return SysTextData.GetText ("breed_general");
				}
				
				// Positions other than the three named ones show an empty string.
				return string.Empty;
			}
		}
		
		public string ratioString {
			// Formatted as a whole percentage, so 0.75 shows as 75 percent.
			get { return ratio.ToString ("P0"); }
		}
		
		public string appendRatioString {
			get { return appendRatio.ToString ("P0"); }
		}
		
		public string attackRateString {
			get {
				return SysTextData.GetText ("guild_quest_rate_unit", _attackRate);
			}
		}

		public string hpRateString {
			get {
				return SysTextData.GetText ("guild_quest_rate_unit", _hpRate);
			}
		}
		
		#region Member Variables
		
		int _wave;
		int _num;
		int _limit;
		SimGuildMonsterPosition _position;
		string _attackRate;
		string _hpRate;
		#endregion

		/// <summary>
		/// Returns wave divided by the assigned count, after capping the count at the limit: wave
		/// 3, num 5, limit 4 gives 3 / 4 = 0.75. A non-positive wave yields 0, and fewer assigned
		/// than the wave yields 1, so for a positive wave the result stays between 0 and 1.
		/// </summary>
		private float calcRatioCore_ (int wave_, int num_, int limit_)
		{
			if (wave_ <= 0) {
				return 0.0f;
			}
			if (num_ > limit_) {
				num_ = limit_;
			}
			if (num_ < wave_) {
				return 1.0f;
			}
			
			return (float)wave_ / (float)num_;
		}
		
	}
}
