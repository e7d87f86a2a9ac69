/*
 * Stores one solo battle's score, coins, clear time, outcome flags, dropped item IDs and round
 * results.
 */
namespace Simulation {
	// ソロバトルの結果を格納する
	public class SimSoloBattleResult {

		public long score;            // スコア
        public int coin;              // コイン獲得数
		public int clearTime;		// クリア時間
		public bool isWin = false;			// 勝ったかどうかのフラグ
		public bool isAbort = false;                  // 撤退したかどうかのフラグ
		public bool isContinue = false;                  // コンティニューしたかどうかのフラグ
		/// <summary>
		/// Starts as an empty array rather than null, so it can be read without a null check.
		/// </summary>
		public int[] dropItemIds = new int[0];		// 得たアイテムのID格納用配列

		public int[] roundResults = new int[]{};	// ラウンド成績配列
	}
}
