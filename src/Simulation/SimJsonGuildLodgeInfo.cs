// @date 2017/09/29

namespace Simulation
{
/// <summary>
/// ギルド 所属情報 のレスポンス用データ
/// </summary>
public class SimJsonGuildLodgeInfo
{
	public int res;
	public int stat;
    public string msg = string.Empty;

	/// <summary> 所属情報データ </summary>
	public SimJsonGuildLodgeData lodge = new SimJsonGuildLodgeData();
}

}
