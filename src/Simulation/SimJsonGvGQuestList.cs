namespace Simulation {
	/** GvGクエスト一覧レスポンス */
	public class SimJsonGvGQuestList  {
		/** 処理結果 */
		public int res;
		/** エラーメッセージ */
		public string msg = string.Empty;
		/** ステータス */
		public int stat;
		/** クエスト情報 */
		public Simulation.SimJsonGvGQuestData [] quest = new Simulation.SimJsonGvGQuestData  [0];
		/** レギュレーション情報 */
		public Simulation.SimJsonGvGRegulationData [] regulation = new Simulation.SimJsonGvGRegulationData  [0];
		/** ボスダメージ量 */
		public int [] damage = new int  [0];
	}
}
