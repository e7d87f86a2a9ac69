namespace Simulation
{
/// <summary>
/// SimSeq JsonData SimJsonContestRanking
/// </summary>
public class SimJsonContestRanking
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
	/// 1位プレイヤー
	/// </summary>
	public SimJsonPlayerData first = new SimJsonPlayerData();
	/// <summary>
	/// 1位得点
	/// </summary>
	public int firstScore;
	/// <summary>
	/// 自分のスコア
	/// </summary>
	public int playerScore;
	/// <summary>
	/// 自分の順位
	/// -1:自分が未参加
	/// </summary>
	public int playerRanking;
	/// <summary>
	/// ランキング表示
	/// </summary>
	public SimJsonContestRankingData[] ranking = new SimJsonContestRankingData[0];
	/// <summary>
	/// 対象ランキングページのURL
	/// </summary>
	public string url = string.Empty;
	/// <summary>
	/// 審査状態が確定した場合のみ表示
	/// （ランキング結果発表後からランキングURLのデータを入れるまでの間) に表示
	/// </summary>
	public string judgeMsg = string.Empty;
}
}
