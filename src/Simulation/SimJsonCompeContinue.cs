namespace Simulation
{
	/// <summary>
	/// Result of the continue request: only res, msg and stat.
	/// </summary>
	public class SimJsonCompeContinue 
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
		
	} // SimJsonCompeContinue
} // Simulation
