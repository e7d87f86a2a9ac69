// @date 2017/10/01

namespace Simulation
{
/// <summary>
/// ギルド ログ削除 のレスポンス用データ
/// </summary>
public class SimJsonGuildLogDelete
{
	/// <summary>
	/// The reply holds only the status fields.
	/// </summary>
	public int res;
	public int stat;
    public string msg = string.Empty;

}

}
