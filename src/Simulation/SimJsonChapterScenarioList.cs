namespace Simulation
{
	/// <summary>
	/// シナリオ一覧
	/// </summary>
	public class SimJsonChapterScenarioList 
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
		
		/// <summary>
		/// シナリオ
		/// </summary>
		public SimJsonScenarioTitleData[] scenario = new SimJsonScenarioTitleData[0];
		
	} // SimJsonChapterScenarioList
} // Simulation
