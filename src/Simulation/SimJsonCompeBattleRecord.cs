namespace Simulation
{
	/// <summary>
	/// チャレンジ最高記録
	/// </summary>
	public class SimJsonCompeBattleRecord 
	{
		/// <summary>
		/// ウェーブ目
		/// </summary>
		public int order = 0;
		
		/// <summary>
		/// 獲得コイン枚数
		/// </summary>
		public int score = 0;
		
		/// <summary>
		/// 記録更新日時
		/// </summary>
		public string date = string.Empty;
		
		/// <summary>
		/// ウェーブ名
		/// </summary>
		public string rank = string.Empty;
		
	} // SimJsonCompeBattleRecord
} // Simulation
