namespace Simulation
{
	/// <summary>
	/// メインモンスター変更送信
	/// </summary>
	public class SimJsonChangeMainMonster 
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
		
	} // SimJsonChangeMainMonster
} // Simulation
