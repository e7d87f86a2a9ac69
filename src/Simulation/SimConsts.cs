namespace Simulation
{
	/// <summary>
	/// 顔選択・名前入力の定数
	/// (性別と初期武具は GameDef、ティッカーは TickerDef にある)
	/// </summary>
	public static class SimConsts
	{
		/// <summary>
		/// デッキ１つのハンター数
		/// </summary>
		public const int MAX_DECK_NUM = 3;
		/// <summary>
		/// 名前入力の前後のチュートリアルシナリオ
		/// </summary>
		public const int SCENARIO_NAME_START_NO = 10003;
		public const int SCENARIO_NAME_END_NO = 10004;
	}
}
