namespace Simulation {
	/** ランキング一覧 */
	public class SimJsonGvGRankingList  {
		/** 処理結果 */
		public int res;
		/** エラーメッセージ */
		public string msg = string.Empty;
		/** ステータス */
		public int stat;
		/** プレイヤー情報 */
		public Simulation.SimJsonPlayerData [] player = new Simulation.SimJsonPlayerData  [0];
	}
}
