namespace Simulation
{
	/// <summary>
	/// 競技ランキング情報
	/// </summary>
	public class SimJsonCompeRankResultData 
	{
		/// <summary>
		/// 順位(自分の周辺または指定された順位のユーザ情報を取得した場合のみ格納される。)
		/// </summary>
		public int order = 0;
		/// <summary>
		/// スコア
		/// </summary>
		public int score = 0;
		/// <summary>
		/// ランクアイコン
		/// </summary>
		public string rank = string.Empty;
		/// <summary>
		/// ハンター称号
		/// </summary>
		public int hunterRankId = 0;
		/// <summary>
		/// ユーザID
		/// </summary>
		public int userId = 0;
		/// <summary>
		/// ユーザ名
		/// </summary>
		public string name = string.Empty;
		/// <summary>
		/// レベル
		/// </summary>
		public int level = 0;
		/// <summary>
		/// 戦力
		/// </summary>
		public int totalPower = 0;
		/// <summary>
		/// 性別
		/// </summary>
		public int gender = 0;
		/// <summary>
		/// 主装備武器ID
		/// </summary>
		public int weaponGearId = 0;
		/// <summary>
		/// 主装備頭ID
		/// </summary>
		public int headGearId = 0;
		/// <summary>
		/// 主装備体ID
		/// </summary>
		public int bodyGearId = 0;
		/// <summary>
		/// 主装備腕ID
		/// </summary>
		public int armGearId = 0;
	}
}
