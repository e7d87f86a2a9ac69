namespace Simulation {
	/** スコア内訳 */
	public class SimJsonGvGQuestResultScore  {
		/** 項目名 */
		public string name = string.Empty;
		/** スコア */
		public int score;
		/** 追加情報 */
		public string param = string.Empty;
		/** アイコンID */
		public int iconId;
	}
}
