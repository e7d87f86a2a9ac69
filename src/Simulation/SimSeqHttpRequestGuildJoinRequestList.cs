// @date 2017/10/05

namespace Simulation
{
/// <summary>
/// ギルド 加入要請一覧取得
/// </summary>
public class SimSeqHttpRequestGuildJoinRequestList : SimSeqHttpRequestBase
{
    // フィールド文字列 

    private SimJsonGuildJoinRequestList __jsonResult;
    /// <summary>結果のJSONデータ</summary>
    public SimJsonGuildJoinRequestList jsonResult { get { return __jsonResult; } }

	private DRAROTEC.SysCommandRequest request_;


	/// @brief URL
	protected override string url
	{
		// Endpoint path for this call. setupField_ adds nothing, so the request carries no fields
		// of its own.
		get { return "/socialsv/game/guild/GuildJoinRequestList.do"; }
	}

	/// @brief フィールド設定
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
	}

	/// @brief 受信したJSONのデシリアライズ
	protected override object Deserialize(string __jsonText)
	{
		// The parsed object is kept in __jsonResult, which jsonResult and the three Get methods
		// read, and it is also returned.
		__jsonResult = SimJsonGuildJoinRequestListSerializer.DeserializeJsonReader(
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
					new SimSeqDummyServerGuildJoinRequestList(this)
				)
			);
			// Advancing phase makes the next run of this method take case 1 instead of starting
			// another dummy server sequence.
			++phase;
			break;
		case 1:
			// The as cast gives null when the result is not this response type. The Get methods
			// then report -1, -1 and an empty message.
			__jsonResult = lastRequest.result as SimJsonGuildJoinRequestList;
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
