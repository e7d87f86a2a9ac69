namespace Simulation
{
/// <summary>
/// SimSeq JsonData SimJsonContestRankingData
/// </summary>
public class SimJsonContestRankingData
{
	/// <summary>
	/// ユーザーID
	/// </summary>
	public int userId;
	/// <summary>
	/// ユーザー名
	/// </summary>
	public string name = string.Empty;
	/// <summary>
	/// ギルドID
	/// 未所属時0
	/// </summary>
	public int guildId;
	/// <summary>
	/// ギルドランク
	/// 未所属時0
	/// </summary>
	public int guildLv;
	/// <summary>
	/// 順位
	/// </summary>
	public int rank;
	/// <summary>
	/// スコア
	/// </summary>
	public int score;
}
}
