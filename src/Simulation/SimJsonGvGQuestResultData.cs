namespace Simulation {
	/** GvGクエスト報酬リザルトレスポンス */
	public class SimJsonGvGQuestResultData  {
		/** クエストID */
		public int questId;
		/** スコア */
		public int playerScore;
		/** 通常スコア内訳 */
		public Simulation.SimJsonGvGQuestResultScore [] normal = new Simulation.SimJsonGvGQuestResultScore  [0];
		/** ボーナススコア内訳 */
		public Simulation.SimJsonGvGQuestResultScore [] bonus = new Simulation.SimJsonGvGQuestResultScore  [0];
		/** 小計 */
		public int subtotal;
		/** ボーナス */
		public Simulation.SimJsonGvGQuestResultBonus [] rate = new Simulation.SimJsonGvGQuestResultBonus  [0];
		/** WAVE */
		public int wave;
		/** 終わった瞬間の発熱率 */
		public int heat;
		/** ヒート中のスコアに対する倍率 */
		public float heatRate;
		/** 討伐報酬メッセージ */
		public string rewardMessage = string.Empty;
		/** クエスト種別 */
		public int questType;
	}
}
