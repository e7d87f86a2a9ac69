// @date 2017/10/01

namespace Simulation
{
/// <summary>
/// ギルド ログ削除
/// </summary>
public class SimSeqHttpRequestGuildLogDelete : SimSeqHttpRequestBase
{
    // フィールド文字列 

    /// <summary>ログID</summary>
    private long __id;
    /// <summary>
    /// Set only by the id setter, so the id field is sent only after an explicit assignment.
    /// </summary>
    private bool __id__set;

    /// <summary>削除種別（0：コンプリートのみ、1：コンプリートと未コンプリート）</summary>
    private int __type;
    /// <summary>
    /// Tracks type the same way, independently of id, so either field can be sent without the
    /// other.
    /// </summary>
    private bool __type__set;

    private SimJsonGuildLogDelete __jsonResult;
    /// <summary>結果のJSONデータ</summary>
    public SimJsonGuildLogDelete jsonResult { get { return __jsonResult; } }

	private DRAROTEC.SysCommandRequest request_;


	/// @brief URL
	protected override string url
	{
		get { return "/socialsv/game/guild/GuildLogDelete.do"; }
	}

	/// @brief フィールド設定
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
        // Each field is sent only if its setter ran. With id = 5 and type = 1 the fields go out as
        // id "5" then type "1"; leaving type unset sends only id.
        if (__id__set) httpRequest.AddField("id", __id.ToString());
        if (__type__set) httpRequest.AddField("type", __type.ToString());
	}

    /// <summary>
    /// id is a long, so log IDs beyond int range pass through ToString intact.
    /// </summary>
    public long id { get { return __id; } set { __id = value; __id__set = true; } }
    public int type { get { return __type; } set { __type = value; __type__set = true; } }

	/// @brief 受信したJSONのデシリアライズ
	protected override object Deserialize(string __jsonText)
	{
		__jsonResult = SimJsonGuildLogDeleteSerializer.DeserializeJsonReader(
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
					new SimSeqDummyServerGuildLogDelete(this)
				)
			);
			// Advancing phase makes the next run of this method go to case 1 and collect the
			// result instead of starting the sequence again.
			++phase;
			break;
		case 1:
			// A result of another type becomes null through as, which the Get methods report as -1
			// or an empty string.
			__jsonResult = lastRequest.result as SimJsonGuildLogDelete;
			Done(__jsonResult);
			break;
		}
	}

	/// @brief レスコードの取得
	protected override int GetResCode()
	{
		// -1 is returned while __jsonResult is null, that is, before a response is parsed or after
		// the as cast failed.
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
