// @date 2017/10/01

namespace Simulation
{
/// <summary>
/// ギルド ログデータ のレスポンス用データ
/// </summary>
public class SimJsonGuildLogData
{
	/// <summary> ログID </summary>
	public long id;

	/// <summary> カテゴリ </summary>
	public int category;

	/// <summary> 生成文章パーツ用 </summary>
    public string text = string.Empty;

	/// <summary> 生成時刻 </summary>
	public long time;

	/// <summary> プレイヤー名（既存のユーザーでなくなっている場合に備えて） </summary>
    public string name = string.Empty;

	/// <summary> 役職 </summary>
	public int position;

	/// <summary> ユーザーID （既存のユーザーでなくなっている場合に備えて） </summary>
	public int userId;
}

}
