// @date 2017/10/05

namespace Simulation
{
/// <summary>
/// ギルド 加入要請一覧取得 のレスポンス用データ
/// </summary>
public class SimJsonGuildJoinRequestList
{
    public int res;
    public int stat;
    /// <summary>
    /// The error message starts empty, not null, so callers can print it even when the server omits
    /// "msg".
    /// </summary>
    public string msg = string.Empty;

	/// <summary> 在籍メンバー ランダムに8名 </summary>
	public SimJsonPlayerData[] player = new SimJsonPlayerData[0];

	/// <summary> スカウトメンバー ランダムに2名 </summary>
	public SimJsonPlayerData[] scoutPlayer = new SimJsonPlayerData[0];
}

}
