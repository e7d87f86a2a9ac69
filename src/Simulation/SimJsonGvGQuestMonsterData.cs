namespace Simulation {
	/** 自クランのGvGクエスト情報 */
	public class SimJsonGvGQuestMonsterData  {
		/** モンスターID */
		public int monsterId;
		/** Lv */
		public int lv;
		/** ハンターネーム */
		public string hunter = string.Empty;
		/** 発見時間 */
		public long time;
	}
}
