/*
 * Maps a 4-byte abort notice, laid out to match native memory with one reason value at offset 0,
 * and turns it into log text together with the command number from the callback data.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「Abort（アボート）」に関する通知内容を受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
	public struct SPS_EVT_ABORT
	{
		/// <summary>
		/// アボート原因。アプリケーションタイプ、Leaveによって通知発生
		/// </summary>
		[FieldOffset(0)]
		public SPE_ABORT_REASON reason;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Evt] Abort\n");
			// The command number comes from the callback data, because the notice body holds only
			// the reason.
			sb.AppendFormat("command : {0}\n", info.cmdNo);
			sb.AppendFormat("reason  : {0}\n", reason);

			return sb.ToString();
		}
	}
}
