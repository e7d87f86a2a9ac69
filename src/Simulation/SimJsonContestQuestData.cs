namespace Simulation
{
/// <summary>
/// SimSeq JsonData SimJsonContestQuestData
/// </summary>
public class SimJsonContestQuestData
{
	/// <summary>
	/// クエストID
	/// </summary>
	public int questId;
	/// <summary>
	/// クエスト条件
	/// </summary>
	public SimJsonQuestQualifyData qualify = new SimJsonQuestQualifyData();
	/// <summary>
	/// クエスト詳細解説
	/// </summary>
	public string message = string.Empty;
}
}
