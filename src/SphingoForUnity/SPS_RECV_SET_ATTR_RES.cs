/*
 * Maps the 12-byte SetAttribute response, which shares GetAttribute's layout: the attribute value
 * in the second word, the ticket at byte 8 and a reserved short at byte 10.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「SetAttribute（属性設定）」コマンドのレスポンスを受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 2 * sizeof(uint) + 1 * sizeof(uint))]
	public struct SPS_RECV_SET_ATTR_RES
	{
		/// <summary>
		/// 結果
		/// </summary>
		[FieldOffset(0)]
		public SPD_RESULT result;
		/// <summary>
		/// 対象の属性値
		/// </summary>
		[FieldOffset(1 * sizeof(uint))]
		public SPT_ATTRIB attr;
		/// <summary>
		/// 識別用
		/// </summary>
		[FieldOffset(1 * sizeof(uint) + 1 * sizeof(uint))]
		public SPT_CMD_TICKET ticketNo;
		/// <summary>
		/// 予約
		/// </summary>
		[FieldOffset(2 * sizeof(uint) + sizeof(short))]
		public short reserved;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Res] SetAttribute\n");
			sb.AppendFormat("command  : {0}\n", info.cmdNo);
			sb.AppendFormat("objSPID  : {0}\n", info.srcSPID);
			sb.AppendFormat("result   : {0}\n", result);
			sb.AppendFormat("ticketNo : {0}\n", ticketNo);
			// The attribute is printed after the ticket although it precedes the ticket in memory.
			// The object line comes from the callback data's sender SPID.
			sb.AppendFormat("attr     : {0}\n", attr);

			return sb.ToString();
		}
	}
}
