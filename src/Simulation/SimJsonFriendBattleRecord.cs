/*
 * Holds the opponent-history reply: result code, status, message and a player list.
 */
namespace Simulation
{
	/// <summary>
	/// 対戦履歴フレンドのレスポンス
	/// </summary>
	public class SimJsonFriendBattleRecord
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
		public SimJsonPlayerData[] user_list = new SimJsonPlayerData[0];
	}
}
