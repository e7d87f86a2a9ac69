// @date 2017/10/01

namespace Simulation
{
/// <summary>
/// ギルド 脱退
/// </summary>
public class SimSeqHttpRequestGuildLeave : SimSeqHttpRequestBase
{
    // フィールド文字列 

    private SimJsonGuildLeave __jsonResult;
    /// <summary>結果のJSONデータ</summary>
    public SimJsonGuildLeave jsonResult { get { return __jsonResult; } }

	private DRAROTEC.SysCommandRequest request_;


	/// @brief URL
	protected override string url
	{
		// Endpoint path. The request sends no fields, because setupField_ adds none.
		get { return "/socialsv/game/guild/GuildLeave.do"; }
	}

	/// @brief フィールド設定
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
	}

	/// @brief 受信したJSONのデシリアライズ
	protected override object Deserialize(string __jsonText)
	{
		// The result is saved in __jsonResult, so jsonResult and the Get methods see it, and it is
		// also returned to the caller.
		__jsonResult = SimJsonGuildLeaveSerializer.DeserializeJsonReader(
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
					new SimSeqDummyServerGuildLeave(this)
				)
			);
			// After the dummy server sequence is queued, phase moves to 1 so the next run of this
			// method collects its result instead of queuing another.
			++phase;
			break;
		case 1:
			// A result of another type turns into null through as. GetResCode and GetResStatus
			// then give -1, and GetErrorMessage gives an empty string.
			__jsonResult = lastRequest.result as SimJsonGuildLeave;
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
