/*
 * Maps an 8-byte leave notice, with the target object's SPID at offset 0 and the departing user's
 * SPID at offset 4, and prints both with the command number.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// Leave（LEAVE）の通知内容を受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 1 * sizeof(uint) + 1 * sizeof(uint))]
	public struct SPS_EVT_LEAVE
	{
		/// <summary>
		/// コマンド適用オブジェクトのSPID
		/// </summary>
		[FieldOffset(0)]
		public SPT_SPID objSPID;
		/// <summary>
		/// 抜けたユーザのSPID
		/// </summary>
		[FieldOffset(1 * sizeof(uint))]
		public SPT_SPID userSPID;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Evt] Leave\n");
			sb.AppendFormat("command  : {0}\n", info.cmdNo);
			// Both SPIDs are read from the struct, not from the callback data.
			sb.AppendFormat("objSPID  : {0}\n", objSPID);
			sb.AppendFormat("userSPID : {0}\n", userSPID);

			return sb.ToString();
		}
	}
}
