namespace Simulation
{
/// <summary>
/// SimSeq JsonData SimJsonContestQuestResultScore
/// </summary>
public class SimJsonContestQuestResultScore
{
	/// <summary>
	/// 項目名
	/// </summary>
	public string name = string.Empty;
	/// <summary>
	/// 加点スコア
	/// </summary>
	public string param = string.Empty;
	/// <summary>
	/// 表示用スコア値
	/// </summary>
	public int score;
	/// <summary>
	/// アイコンId
	/// icon.mst
	/// 未設定時0
	/// </summary>
	public int iconId;
}
}
