namespace Simulation
{
/// <summary>
/// SimSeq JsonData SimJsonContestRewardData
/// </summary>
public class SimJsonContestRewardData
{
	/// <summary>
	/// 報酬のアイコン
	/// </summary>
	public int iconId;
	/// <summary>
	/// 報酬のタイトル
	/// </summary>
	public string title = string.Empty;
	/// <summary>
	/// 報酬のおしらせメッセージ
	/// </summary>
	public string detail = string.Empty;
	/// <summary>
	/// 報酬音要素リスト
	/// </summary>
	public SimJsonMultiRewardData reward = new SimJsonMultiRewardData();
}
}
