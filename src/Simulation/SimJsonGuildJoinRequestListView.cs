// @date 2017/10/06

namespace Simulation
{
/// <summary>
/// ギルド 加入要請一覧取得（閲覧数+1） のレスポンス用データ
/// </summary>
public class SimJsonGuildJoinRequestListView
{
	/// <summary>
	/// The response carries only the status fields, with no list data.
	/// </summary>
	public int res;
	public int stat;
    public string msg = string.Empty;

}

}
