namespace Simulation
{
	/// <summary>
	/// 競技ソロバトルパラメータ取得
	/// </summary>
	public class SimJsonComSoloBattleParameter
	{
		/// <summary>
		/// レスポンスコード
		/// </summary>
		public int res = 0;
		/// <summary>
		/// エラーメッセージ
		/// </summary>
		public string msg = string.Empty;
		/// <summary>
		/// 使用状態
		/// </summary>
		public int stat = 0;
		/// <summary>
		/// プレイヤー情報
		/// </summary>
		public SimJsonBattlePlayerData[] battlePlayer = new SimJsonBattlePlayerData[0];
		/// <summary>
		/// モンスターセット情報
		/// </summary>
		public SimJsonBattleMonsterSet[] battleMonsterSet = new SimJsonBattleMonsterSet[0];
		/// <summary>
		/// 背景テクスチャ
		/// </summary>
		public string bgTexture = string.Empty;
		/// <summary>
		/// C.P.所持数
		/// </summary>
		public int cp = 0;
		/// <summary>
		/// プレイヤー情報
		/// </summary>
		public SimJsonCompeEntryPlayerData[] entryPlayer = new SimJsonCompeEntryPlayerData[0];
	}
}
