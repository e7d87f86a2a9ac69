// @date 2017/10/01

namespace Simulation
{
/// <summary>
/// ギルド ログ取得 のレスポンス用データ
/// </summary>
public class SimJsonGuildLogInfo
{
	/// <summary>
	/// The list fields start as empty arrays, and interval defaults to 0 when the server leaves it
	/// out.
	/// </summary>
	public int res;
	public int stat;
    /// <summary>
    /// msg starts empty, so a response with no message still gives a string.
    /// </summary>
    public string msg = string.Empty;

	/// <summary> 同期するログ（newestIdから指定分） </summary>
	public SimJsonGuildLogData[] log = new SimJsonGuildLogData[0];

	/// <summary> このリクエストの中で最後のログID </summary>
	public long lastLogId;

	/// <summary> スタンプ一覧 </summary>
	public int[] stampId = new int[0];

	/// <summary> 再リクエストしていい時間（秒） </summary>
	public int interval;
}
}
