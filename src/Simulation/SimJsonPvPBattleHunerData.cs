/*
 * Field holder for one PvP opponent entry. Its arrays start at zero length and its nested object
 * starts constructed, so a fresh instance can be written at once.
 */
namespace Simulation {
	///
	/// PvPBattleHunerDataを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonPvPBattleHunerData {

		public int id = 0; //ランキング用データ
		public int rank = 0; //順位
		public long[] date = new long[0]; //過去何日分
		public string[] time = new string[0]; //開戦時間
		public string rate = string.Empty; //レート（小数第一位まで）
		public bool isScout = false; //偵察インフォメーション
		public int scoutGold = 0; //偵察にかかったゴールド
		public SimJsonPvPFormationData[] formation = new SimJsonPvPFormationData[0]; //パーティ編成情報
		public SimJsonPvPRivalQuestData rivalQuestData = new SimJsonPvPRivalQuestData();

	}
}
