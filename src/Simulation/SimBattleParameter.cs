/*
 * Holds the inputs for one battle: battle data, quest name, difficulty, multi, compe and contest
 * flags, contest type and cp.
 */
namespace Simulation {
	// バトル引数
	public class SimBattleParameter {
		/// <summary>
		/// Created together with the parameter object, so it starts non-null.
		/// </summary>
		public SimJsonBattleParameterData battleData = new SimJsonBattleParameterData();

		public string questName;																			// クエスト名
		public int difficulty = 0;																		// 難易度
		public string strDifficulty;                     // 難易度名称
		public bool isMulti = false;
		public bool isCompe = false;
		public bool isContest = false;																			// コンテストかどうかのフラグ
		public int contestEventType = 0;                  // コンテストタイプ
		public int cp = 0;
	}
}
