// @date 2017/10/06

namespace Simulation
{
/// <summary>
/// ギルド 加入要請一覧取得（閲覧数+1）
/// </summary>
public class SimSeqHttpRequestGuildJoinRequestListView : SimSeqHttpRequestBase
{
    // フィールド文字列 

    private SimJsonGuildJoinRequestListView __jsonResult;
    /// <summary>結果のJSONデータ</summary>
    public SimJsonGuildJoinRequestListView jsonResult { get { return __jsonResult; } }

	private DRAROTEC.SysCommandRequest request_;


	/// @brief URL
	protected override string url
	{
		// Path of this endpoint. No fields are added in setupField_, so none are sent.
		get { return "/socialsv/game/guild/GuildJoinRequestListView.do"; }
	}

	/// @brief フィールド設定
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
	}

	/// @brief 受信したJSONのデシリアライズ
	protected override object Deserialize(string __jsonText)
	{
		// Stores the parsed response for jsonResult and for GetResCode, GetErrorMessage and
		// GetResStatus, then returns the same object.
		__jsonResult = SimJsonGuildJoinRequestListViewSerializer.DeserializeJsonReader(
			new DRAROTEC.SysJsonReader(__jsonText)
		);
		return __jsonResult;
	}

	/// @brief ダミーサーバの起動
	protected override void cmdDummyServer()
	{
		switch (phase)
		{
		case 0:
			WaitSequence(
				setupDummyServer_(
					new SimSeqDummyServerGuildJoinRequestListView(this)
				)
			);
			// Bumping phase sends the next run of this method to case 1, so the dummy server
			// sequence is set up only once.
			++phase;
			break;
		case 1:
			// If lastRequest.result is not a SimJsonGuildJoinRequestListView, as yields null, and
			// the Get methods fall back to -1 and an empty string.
			__jsonResult = lastRequest.result as SimJsonGuildJoinRequestListView;
			Done(__jsonResult);
			break;
		}
	}

	/// @brief レスコードの取得
	protected override int GetResCode()
	{
		if (__jsonResult == null)
			return -1;
		return __jsonResult.res;
	}
	/// @brief エラーメッセージの取得
	protected override string GetErrorMessage()
	{
		if (__jsonResult == null)
			return string.Empty;
		return __jsonResult.msg;
	}
	/// @brief サーバ状態の取得
	protected override int GetResStatus()
	{
		if (__jsonResult == null)
			return -1;
		return __jsonResult.stat;
	}
}
}
