/*
 * Holds the explored-monster list response: status fields and a monsters array of breed-monster
 * records, which starts empty.
 */
namespace Simulation {
	/// <summary>フィールド探索モンスター一覧データ</summary>
	public class SimJsonExploreMonsterList
	{
		public int		res;
		public int		stat;
		public string	msg = string.Empty;
		public SimJsonBreedMonsterData[] monsters = new SimJsonBreedMonsterData[0];
	}
}
