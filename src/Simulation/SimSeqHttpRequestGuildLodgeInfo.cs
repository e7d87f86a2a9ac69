// @date 2017/09/29

namespace Simulation
{
/// <summary>
/// ギルド 所属情報
/// </summary>
public class SimSeqHttpRequestGuildLodgeInfo : SimSeqHttpRequestBase
{
    // フィールド文字列 

    /// <summary>id</summary>
    private int __id;
    /// <summary>
    /// Records whether id was ever assigned, so an explicit 0 can be told apart from never set.
    /// </summary>
    private bool __id__set;

    private SimJsonGuildLodgeInfo __jsonResult;
    /// <summary>結果のJSONデータ</summary>
    public SimJsonGuildLodgeInfo jsonResult { get { return __jsonResult; } }

	private DRAROTEC.SysCommandRequest request_;


	/// @brief URL
	protected override string url
	{
		get { return "/socialsv/game/guild/GuildLodgeInfo.do"; }
	}

	/// @brief フィールド設定
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
        // The field is added only after the setter has run. For id = 42 the request gets field
        // "id" with "42"; with no assignment it gets no id field at all.
        if (__id__set) httpRequest.AddField("id", __id.ToString());
	}

    /// <summary>
    /// The setter always raises __id__set, and nothing here clears it, so once set, id stays set
    /// for the life of this object.
    /// </summary>
    public int id { get { return __id; } set { __id = value; __id__set = true; } }

	/// @brief 受信したJSONのデシリアライズ
	protected override object Deserialize(string __jsonText)
	{
		// The parsed object becomes __jsonResult, which jsonResult and the Get methods below read.
		__jsonResult = SimJsonGuildLodgeInfoSerializer.DeserializeJsonReader(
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
					new SimSeqDummyServerGuildLodgeInfo(this)
				)
			);
			// Moving to phase 1 means the next run of this method reads the finished result
			// instead of setting up the dummy server again.
			++phase;
			break;
		case 1:
			// as gives null for a result of any other type. The Get methods then return -1 and an
			// empty message.
			__jsonResult = lastRequest.result as SimJsonGuildLodgeInfo;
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
