/*
 * Holds a player's level progress and derives from it the remaining experience, the experience
 * gained within the level, and the bar fill; at max level these read 0, 0 and 1.
 */
namespace Simulation
{
	//! プレイヤー経験値情報
	public class SimPlayerLevelData
	{
		public int level;		//いま現在のレベル
		public int exp;			//現在の経験値
		public int expPrev;		//リスタート地点
		public int expNext;		//次のレベルに上がるための数値＝リスタート地点 + 必要な経験値
		public bool levelMax;

		//レベルアップに必要な経験値
		public int expLeft {
			get {
				return levelMax ? 0 : expNext - exp;
			}
		}

		//現在のレベルでいくつ経験値を獲得できているか
		public int expGainOnThisLevel {
			get {
				return levelMax ? 0 : exp - expPrev;
			}
		}
		
		//経験値バーの割合
		public float expRate {
			get {
				// Example: expPrev 100, expNext 300 and exp 150 give a 0.25 fill, 50 gained and
				// 150 left; expNext equal to expPrev below max level divides by zero.
				return levelMax ? 1.0f : (float)(exp - expPrev) / (expNext - expPrev);
			}
		}
	}
}
