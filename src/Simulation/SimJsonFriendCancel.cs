/*
 * Holds the cancel reply: result code, status and message.
 */
namespace Simulation
{
	/// <summary>
	/// 友達申請キャンセルのレスポンス
	/// </summary>
	public class SimJsonFriendCancel
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
	}
}
