/*
 * Holds the favourite reply: result code, status and message.
 */
namespace Simulation
{
	/// <summary>
	/// お気に入り登録のレスポンス
	/// </summary>
	public class SimJsonFriendFavorite
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
	}
}
