/*
 * Holds the offer reply: code, status, message and offer_result.
 */
namespace Simulation
{
	/// <summary>
	/// 友達申請のレスポンス
	/// </summary>
	public class SimJsonFriendOffer
	{
		public int res;
		public int stat;
		public int offer_result;
		public string msg = string.Empty;
	}
}
