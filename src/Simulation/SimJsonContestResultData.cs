namespace Simulation
{
/// <summary>
/// SimSeq JsonData SimJsonContestResultData
/// </summary>
public class SimJsonContestResultData
{
	/// <summary>
	/// イベント名
	/// </summary>
	public string title = string.Empty;
	/// <summary>
	/// イベント開催日時（unix時間）
	/// </summary>
	public long startTime;
	/// <summary>
	/// イベント終了日時（unix時間）
	/// </summary>
	public long endTime;
	/// <summary>
	/// 獲得スコア
	/// </summary>
	public int score;
	/// <summary>
	/// 順位
	/// </summary>
	public int ranking;
	/// <summary>
	/// ランキング報酬
	/// </summary>
	public SimJsonGvGRewardData reward = new SimJsonGvGRewardData();
	/// <summary>
	/// 獲得したランキング報酬アイテム
	/// </summary>
	public string rewardText = string.Empty;
}
}
