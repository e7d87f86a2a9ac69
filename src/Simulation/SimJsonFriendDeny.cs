/*
 * Holds the deny reply: result code, status and message.
 */
namespace Simulation
{
	/// <summary>
	/// 友達申請拒否のレスポンス
	/// </summary>
	public class SimJsonFriendDeny
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
	}
}
