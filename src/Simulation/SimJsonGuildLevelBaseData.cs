// @date 2017/09/29

namespace Simulation
{
/// <summary>
/// ギルドレベルベースデータ のレスポンス用データ
/// </summary>
public class SimJsonGuildLevelBaseData
{
	/// <summary> level </summary>
	public int level;

	/// <summary> icon </summary>
	public int icon;

}

}
