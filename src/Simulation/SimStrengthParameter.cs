/*
 * Holds inputs for strengthening a gear or monster: material gear and gems, the target, needed
 * gold, gained EXP, and the material list's scroll position and offset.
 */
using UnityEngine;


namespace	Simulation {
    public class SimStrengthParameter {

        //	素材データ
        public SimJsonGearData[]		materialGear;                         // ギアデータ
        public SimJsonGemData[]		materialGem;                          // ジュエルデータ

		// 素材選択スクロールビュー用
		public Vector3 scrollPosition;																// テーブル位置
		public Vector2 scrollOffset;																	// テーブルオフセット
		public SimJsonGearData			strengthGear;                         // ギアデータ
		public SimJsonBreedMonsterData	strengthMonster;
		public int needGold;					// 必要ゴールド
		public int getExp;						// 取得EXP
    }
}
