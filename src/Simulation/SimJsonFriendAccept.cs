/*
 * Holds the accept reply's three fields: result code, status and message.
 */
namespace Simulation
{
	/// <summary>
	/// 友達申請承認のレスポンス
	/// </summary>
	public class SimJsonFriendAccept
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
	}
}
