namespace Simulation
{
	/// <summary>
	/// Pairs the best challenge records with the best ranking records. Both arrays default to
	/// empty.
	/// </summary>
	public class SimJsonCompeBattleHistory 
	{
		/// <summary>
		/// チャレンジ最高記録情報
		/// </summary>
		public SimJsonCompeBattleRecord[] battleHistory = new SimJsonCompeBattleRecord[0];
		
		/// <summary>
		/// ランキング最高記録情報
		/// </summary>
		public SimJsonCompeRankingRecord[] rankingHistory = new SimJsonCompeRankingRecord[0];
		
	} // SimJsonCompeBattleHistory
} // Simulation
