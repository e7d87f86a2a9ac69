namespace Simulation
{
/// <summary>
/// Plain data holder with no serializer shown. As its comments state, ranking and nextRanking use
/// -1 to mean no rank and no next rank, and the time fields are long unix times.
/// </summary>
public class SimJsonContestTop
{
	// (全レスポンス共通) 処理結果
	public int res;
	// (全レスポンス共通) エラーメッセージ
	public string msg = string.Empty;
	// (全レスポンス共通) 処理ステータス
	public int stat;
	// コンテストステータス
	public int status;
	// (contestVirtual) イベント種別
	public int contestEventType;
	// (contestVirtual) イベント開催日時（unix時間）
	public long startTime;
	// (contestVirtual) イベント終了日時（unix時間）
	public long endTime;
	// 獲得スコア
	public int score;
	// (接続ユーザーの順位,、未ランクイン時-1）
	public int ranking;
	// 次の報酬に必要なスコア数（複数以上あった場合は次の順位にあるスコア数）
	public int nextScore;
	// 次の順位（存在しなければ-1）
	public int nextRanking;
	// 告知バナー用素材ID（contestBanner.mst）
	public int bannerId;
	// contestEventType=1 タイトル
	public string title = string.Empty;
	// 現在ランキング報酬
	public SimJsonGvGRewardData nowRankingReward = new SimJsonGvGRewardData();
	// 次の順位ランキング報酬
	public SimJsonGvGRewardData nextRankingReward = new SimJsonGvGRewardData();
	// クエスト情報
	public SimJsonContestQuestData questData = new SimJsonContestQuestData();
	// ランキング報酬リスト
	public SimJsonGvGRewardData[] rankingReward = new SimJsonGvGRewardData[0];
	// チームボーナスリスト
	public SimJsonGvGBonusData[] equipBonus = new SimJsonGvGBonusData[0];
	// ルール情報
	public SimJsonGvGRegulationData[] regulation = new SimJsonGvGRegulationData[0];
}
}
