namespace Simulation
{
/// <summary>
/// SimSeq JsonData SimJsonContestQuestResultData
/// </summary>
public class SimJsonContestQuestResultData
{
	/// <summary>
	/// プレイしたクエストID
	/// </summary>
	public int questId;
	/// <summary>
	/// リザルトに表示するスコア
	/// </summary>
	public int playerScore;
	/// <summary>
	/// リザルトの内訳情報
	/// </summary>
	public SimJsonContestQuestResultScore[] normal = new SimJsonContestQuestResultScore[0];
	/// <summary>
	/// 取得したスコア
	/// </summary>
	public int score;
	/// <summary>
	/// 最高スコア
	/// </summary>
	public int highscore;
	/// <summary>
	/// ランキングの報酬おしらせメッセージ
	/// </summary>
	public string rewardMessage = string.Empty;
}
}
