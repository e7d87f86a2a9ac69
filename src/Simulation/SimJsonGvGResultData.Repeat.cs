using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// Holds the data for one battle result. No serializer in this file reads or writes it.
    /// </summary>
    public class SimJsonGvGResultData
    {
        /// <summary>
        /// 決戦前判定結果
        /// </summary>
		public bool isWin;

        /// <summary>
        /// 決戦前判定_シナリオ
        /// </summary>
        public string scenario = string.Empty;

        /// <summary>
        /// Strings start out empty, not null, so they can be shown before they are filled in.
        /// </summary>
        public string title = string.Empty;

        /// <summary>
        /// ギルド名
        /// </summary>
        public string guildName = string.Empty;

        /// <summary>
        /// 敵ギルド名
        /// </summary>
        public string rivalName = string.Empty;

        /// <summary>
        /// ギルド順位
        /// </summary>
        public string rank = string.Empty;

        /// <summary>
        /// 次ギルド順位
        /// </summary>
        public string nextRrank = string.Empty;

        /// <summary>
        /// 開始時刻（事前）
        /// </summary>
        public long startTime;

        /// <summary>
        /// 終了時刻（事後）
        /// </summary>
        public long endTime;

        /// <summary>
        /// 敵戦績
        /// </summary>
        public int rivalScore;

        /// <summary>
        /// 順位ポイント
        /// </summary>
        public int rankPoint;

        /// <summary>
        /// 順位ポイント（敵）
        /// </summary>
        public int rivalRankPoint;

        /// <summary>
        /// 獲得順位ポイント
        /// </summary>
        public int rankPointGain;

        /// <summary>
        /// 次順位ポイント
        /// </summary>
        public int nextRankPoint;

        /// <summary>
        /// ギルド戦績
        /// </summary>
        public int guildScore;

        /// <summary>
        /// ギルドポイント(集計値)
        /// </summary>
        public float guildPointRate;

        /// <summary>
        /// ギルドポイント
        /// </summary>
        public int guildPoint;

        /// <summary>
        /// プレイヤー戦績
        /// </summary>
        public int playerScore;

        /// <summary>
        /// プレイヤーポイント(集計値)
        /// </summary>
        public float playerPointRate;

        /// <summary>
        /// プレイヤーポイント
        /// </summary>
        public int playerPoint;

        /// <summary>
        /// 昇格
        /// </summary>
        public int promote;

        /// <summary>
        /// 報酬リスト
        /// </summary>
		public SimJsonGvGResultReward[] reward = new SimJsonGvGResultReward[0];
    }
}
