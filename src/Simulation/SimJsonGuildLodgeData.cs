// @date 2017/09/29

namespace Simulation
{
/// <summary>
/// ギルド 所属データ のレスポンス用データ
/// </summary>
public class SimJsonGuildLodgeData
{
	/// <summary> Lv </summary>
	public int level;

	/// <summary> 所属数 </summary>
	public int memberNum;

	/// <summary> 最大所属数 </summary>
	public int memberMax;

	/// <summary> メンバー構成 </summary>
	public SimJsonPlayerData[] member = new SimJsonPlayerData[0];
}

}
