/*
 * Holds the friend-list reply: result code, status, message and players.
 */
namespace Simulation
{
	/// <summary>
	/// フレンドリストのレスポンス
	/// </summary>
	public class SimJsonFriendList
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
		public SimJsonPlayerData[] friendList = new SimJsonPlayerData[0];
	}
}
