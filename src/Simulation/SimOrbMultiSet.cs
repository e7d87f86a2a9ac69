/*
 * Records orb id and level pairs in a hash set by folding each pair into one integer key. Contains
 * and Add accept either an orb data object or the two numbers.
 */
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// 宝玉のIDとレベルの組を保持するセット
	/// </summary>
	public class SimOrbMultiSet
	{
		private HashSet<int> multiOrbId_ = new HashSet<int>();

		/// <summary>コンストラクタ</summary>
		public SimOrbMultiSet()
		{
		}

		/// <summary>含まれているか</summary>
		public bool Contains(SimJsonOrbData orbData)
		{
			return Contains(orbData.id, orbData.level);
		}

		/// <summary>含まれているか</summary>
		public bool Contains(int orbId, int orbLevel)
		{
			return multiOrbId_.Contains(createId_(orbId, orbLevel));
		}

		/// <summary>追加</summary>
		public void Add(SimJsonOrbData orbData)
		{
			Add(orbData.id, orbData.level);
		}

		/// <summary>追加</summary>
		public void Add(int orbId, int orbLevel)
		{
			multiOrbId_.Add(createId_(orbId, orbLevel));
		}

		/// <summary>IDとレベルからキーを生成</summary>
		private int createId_(int orbId, int orbLevel)
		{
			// Example: id 5 at level 2 gives 200000005. Keys stay distinct while ids are between 0
			// and 99999999 and orbLevel * 100000000 fits in an int, which holds up to level 21.
			return orbId + orbLevel * 100000000;
		}
	}
}
