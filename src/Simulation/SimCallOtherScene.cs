// 次シーンに限りデータを参照できる値
namespace Simulation {
	public class SimCallOtherScene {

		public int questId;					// バトルする場所
		public bool isNewQuest = false;				// 新しいバトルを行うかどうかのフラグ
        /// <summary>
        /// Defaults to SimCallFrom.Bootstrap when no caller sets it.
        /// </summary>
        public SimCallFrom callFrom = SimCallFrom.Bootstrap;      // 帰る場所
		/// <summary>
		/// Null until assigned.
		/// </summary>
		public SimBreedMonsterInfo breedInfo;		// 生産結果
	}
}
