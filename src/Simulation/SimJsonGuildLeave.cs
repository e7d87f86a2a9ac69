// @date 2017/10/01

namespace Simulation
{
/// <summary>
/// ギルド 脱退 のレスポンス用データ
/// </summary>
public class SimJsonGuildLeave
{
	/// <summary>
	/// The response holds only the status fields; leaving returns no data.
	/// </summary>
	public int res;
	public int stat;
    public string msg = string.Empty;

}

}
