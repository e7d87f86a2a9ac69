using DRAROTEC;

/// <summary>
/// フレンド申請の送受信クラス Json形式
/// </summary>
namespace Simulation
{
/// <summary>
/// 送信パラメータクラス
/// </summary>
public class SimJsonNearFriendRequestOffer
{
	/// <summary>
	/// Only the fields are declared in this file; no serializer appears with them here.
	/// </summary>
	public int res = 0;
	public string msg = string.Empty;
	public int stat = 0;
	public int offer_result = 0;
}
} //namespace Simulation
