namespace Simulation {
    /**
     * json構造体SimJsonPvPResultQuestBattleのクラス定義
	 * json構造体レスポンス(ランクマッチの勝敗判定取得)
     */
    public class SimJsonPvPResultQuestBattle {
        // 結果コード
        public int res = 0;

        //エラーメッセージ
        public string msg = string.Empty;

        // フロージャッジ
        public int stat = 0;

        // 戦闘結果
        public SimJsonPvPQuestResultData questResult = new SimJsonPvPQuestResultData() ;

    }

}
