namespace Simulation {
	/** GvGクエストモンスター情報 */
	public class SimJsonGvGQuestMonsterInfo  {
		/** スポーンID */
		public int num;
		/** 発見クラン */
		public Simulation.SimJsonGvGQuestMonsterData [] discover = new Simulation.SimJsonGvGQuestMonsterData  [0];
		/** WAVE */
		public int wave;
		/** 攻撃率 */
		public string attackRate = string.Empty;
		/** HP率 */
		public string hpRate = string.Empty;
		/** 乱入数 */
		public int limit;
	}
}
