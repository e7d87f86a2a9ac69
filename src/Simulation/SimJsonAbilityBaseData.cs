namespace Simulation
{
    public class SimJsonAbilityBaseData
    {
        public int id = 0; // アビリティID
        //- 発動条件１
        public int premiseId1 = 0; 	// 条件１
        public int premiseVal1 = 0; 	// 条件値１
        public int condId1 = 0;		// 対象世代/地方/エレメント
        public int weapon1 = 0;		// 対象武器
        public int classis1 = 0;		// 対象クラス
        public int familia1 = 0; 		// 対象ファミリア
        public int statusCondition1 = 0;		// 対象異常状態
        public int affectId1 = 0;	// 効果種別１
        //- 発動条件２
        public int premiseId2 = 0; 	// 条件２
        public int premiseVal2 = 0; 	// 条件値２
        public int condId2 = 0;	// 対象条件
        public int weapon2 = 0;	// 対象武器
        public int classis2 = 0; 	// 対象クラス
        public int familia2 = 0;	// 対象ファミリア
        public int statusCondition2 = 0; 	// 対象異常状態
        public int affectId2 = 0; 	// 効果種別２
        //- 良い効果
        public int affectRate = 0; 	// 確率[%]
        public float affectTime = 0; 	// 効果時間[sec]
        public int affectExp = 0;	// 効果量
        public int param1 = 0; 	// 効果パラメータ１
        public int param2 = 0;	// 効果パラメータ２
        public int option1 = 0; 	// 効果オプション１
        public int option2 = 0;	// 効果オプション２
        //- 悪い効果
        public int condParam = 0; 	// 条件パラメータ
        public string name = string.Empty; // アビリティ名
        public string detail = string.Empty; // アビリティ詳細

        /// <summary>
        /// MemberwiseClone gives a shallow copy. All fields are value types or immutable strings,
        /// so the copy is independent.
        /// </summary>
        public SimJsonAbilityBaseData Clone()
        {
            return base.MemberwiseClone() as SimJsonAbilityBaseData;
        }
    }
}
