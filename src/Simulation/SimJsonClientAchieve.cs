namespace Simulation
{
	/// <summary>
	/// Result of the ClientAchieve request: only the common res, msg and stat fields.
	/// </summary>
	public class SimJsonClientAchieve 
	{
		/// <summary>
		/// 処理結果情報
		/// </summary>
		public int res = 0;
		
		/// <summary>
		/// エラーメッセージ
		/// </summary>
		public string msg = string.Empty;
		
		/// <summary>
		/// レスポンスステータス
		/// </summary>
		public int stat = 0;
		
	} // SimJsonClientAchieve
} // Simulation
