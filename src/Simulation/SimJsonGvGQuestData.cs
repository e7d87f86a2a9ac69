namespace Simulation {
	/** GvGクエスト情報 */
	public class SimJsonGvGQuestData  {
		/** クエストID */
		public int questId;
		/** スコア */
		public int gp;
		/** 討伐率 */
		public float rate;
		/** 開放フラグ */
		public int clear;
		/** モンスター情報 */
		public Simulation.SimJsonGvGQuestMonsterInfo [] monster = new Simulation.SimJsonGvGQuestMonsterInfo  [0];
		/** WAVE */
		public int wave;
		/** モンスターID */
		public int monsterId;
		/** 掲示限界 */
		public int limit;
		/** 公開開始 */
		public bool open;
		/** 継続制限フラグ */
		public bool isLimitedContinue;
		/** 残り継続可能回数 */
		public int continuableNum;
	}
}
