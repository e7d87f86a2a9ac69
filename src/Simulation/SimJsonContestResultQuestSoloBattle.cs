namespace Simulation
{
/// <summary>
/// SimSeq JsonData SimJsonContestResultQuestSoloBattle
/// </summary>
public class SimJsonContestResultQuestSoloBattle
{
	/// <summary>
	/// (全レスポンス共通) レスポンスコード
	/// </summary>
	public int res;
	/// <summary>
	/// (全レスポンス共通) エラーメッセージ
	/// </summary>
	public string msg = string.Empty;
	/// <summary>
	/// (全レスポンス共通) 処理ステータス
	/// </summary>
	public int stat;
	/// <summary>
	/// クエストリザルト
	/// </summary>
	public SimJsonContestQuestResultData questResult = new SimJsonContestQuestResultData();
}
}
