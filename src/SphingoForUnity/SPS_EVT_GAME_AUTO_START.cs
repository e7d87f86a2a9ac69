/*
 * Maps a 4-byte auto-start notice that holds the player count, and turns it into log text.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「AutoStart（自動ゲーム開始）」に関する通知内容を受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
	public struct SPS_EVT_GAME_AUTO_START
	{
		/// <summary>
		/// プレーヤ数
		/// </summary>
		[FieldOffset(0)]
		public int playerNum;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Evt] AutoStart\n");
			sb.AppendFormat("command   : {0}\n", info.cmdNo);
			// The SPID line uses the sender from the callback data, as the notice body holds only
			// playerNum. The labels are padded so the colons line up.
			sb.AppendFormat("objSPID   : {0}\n", info.srcSPID);
			sb.AppendFormat("playerNum : {0}\n", playerNum);

			return sb.ToString();
		}
	}
}
