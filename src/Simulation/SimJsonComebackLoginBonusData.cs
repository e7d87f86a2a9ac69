namespace Simulation
{
	/// <summary>
	/// カムバックログインボーナスデータ
	/// </summary>
	public class SimJsonComebackLoginBonusData 
	{
		/// <summary>
		/// バナー画像ID
		/// </summary>
		public int banner = 0;
		
		/// <summary>
		/// 背景画像ID
		/// </summary>
		public int bg = 0;
		
		/// <summary>
		/// 実施期間
		/// </summary>
		public string period = string.Empty;
		
		/// <summary>
		/// タイトル
		/// </summary>
		public string title = string.Empty;
		
		/// <summary>
		/// ログイン日数
		/// </summary>
		public int loginDays = 0;
		
		/// <summary>
		/// 残り日数
		/// </summary>
		public int remainDays = 0;
		
		/// <summary>
		/// 本日の受け取り予定
		/// </summary>
		public SimJsonRewardData[] todayRewards = new SimJsonRewardData[0];
		
		/// <summary>
		/// 明日の受け取り予定
		/// </summary>
		public SimJsonRewardData[] tomorrowRewards = new SimJsonRewardData[0];
		
	} // SimJsonComebackLoginBonusData
} // Simulation
