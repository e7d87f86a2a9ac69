/*
 * Turns a total experience value into a level record, using the rising threshold table from the
 * shared game base data, and marks the record as maximum level once every threshold has been
 * reached.
 */
namespace Simulation
{
	/// <summary>
	/// プレイヤーレベルユーティリティクラス.
	/// </summary>
	public class SimPlayerLevelUtil
	{
		/// <summary>
		/// プレイヤーレベルを計算して返す.
		/// </summary>
		/// <param name="exp"></param>
		/// <returns></returns>
		public static SimPlayerLevelData GetLevelData (int exp)
		{
			int[] levelExp = SimParamManager.jsonGameBaseData.levelBaseData.playerLevel;
			int level;
			// The level is the index of the first threshold above exp; for example, with
			// thresholds {0,100,250} and exp 120 the loop stops at 2, giving expPrev 100 and
			// expNext 250.
			for (level = 0; level < levelExp.Length; level++) {
				if (levelExp [level] > exp) {
					break;
				}
			}
			if (level == levelExp.Length) {
				// レベル最大.
				return new SimPlayerLevelData { level = level, exp = exp, expPrev = levelExp [level - 1], expNext = levelExp [level - 1], levelMax = true };
			}
			SimPlayerLevelData result = new SimPlayerLevelData ();
			result.level = level;
			result.exp = exp;
			result.expPrev = levelExp [level - 1];
			result.expNext = levelExp [level];
			result.levelMax = false;
			return result;
		}
	}
}
