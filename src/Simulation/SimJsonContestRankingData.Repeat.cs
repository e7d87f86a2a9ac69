namespace Simulation
{
    /// <summary>
    /// ランキング情報.
    /// </summary>
    public class SimJsonContestRankingData
    {
        public int userId; // ユーザID
        /// <summary>
        /// Starts empty rather than null until the JSON data fills it.
        /// </summary>
        public string name = string.Empty; // 名前
        public int guildId; // ギルドID
        public int guildLv; // ギルドレベル
        public int rank; // ランキング
        public int score; // スコア
    }
}
