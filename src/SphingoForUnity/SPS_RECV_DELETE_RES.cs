/*
 * Maps the 8-byte Delete response: result at offset 0, ticket at offset 4, and a reserved short
 * from byte 6. ToString prints it with the command number.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「Delete」コマンドのレスポンスを受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 2 * sizeof(uint))]
	public struct SPS_RECV_DELETE_RES
	{
		/// <summary>
		/// 結果
		/// </summary>
		[FieldOffset(0)]
		public SPD_RESULT result;
		/// <summary>
		/// 識別用
		/// </summary>
		[FieldOffset(1 * sizeof(uint))]
		public SPT_CMD_TICKET ticketNo;
		/// <summary>
		/// 予約
		/// </summary>
		[FieldOffset(1 * sizeof(uint) + sizeof(ushort))]
		public short reserved;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Res] Delete\n");
			sb.AppendFormat("command  : {0}\n", info.cmdNo);
			sb.AppendFormat("result   : {0}\n", result);
			sb.AppendFormat("ticketNo : {0}\n", ticketNo);
			// The object line is filled from info.srcSPID, since only the result and ticket live
			// in this struct.
			sb.AppendFormat("objSPID  : {0}\n", info.srcSPID);

			return sb.ToString();
		}
	}
}
