/*
 * Maps the 16-byte Query response: result and ticket words, a signed object count at byte 6, and
 * from byte 8 a query data record.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「Query」のレスポンスを受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 2 * sizeof(uint) + 2 * sizeof(uint))]
	public struct SPS_RECV_QUERY_RES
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
		/// 取得した対象のオブジェクト数
		/// </summary>
		[FieldOffset(1 * sizeof(uint) + sizeof(ushort))]
		public short objnum;
		/// <summary>
		/// 対象のオブジェクトの情報
		/// </summary>
		[FieldOffset(2 * sizeof(uint))]
		public SPS_RES_QUERY_DATA data;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			// Unlike the other responses here, no object SPID line is written. Only the command,
			// result, ticket and object count are shown, and the query data at byte 8 is not
			// printed.
			var sb = new StringBuilder();
			sb.Append("[Res] Query\n");
			sb.AppendFormat("command  : {0}\n", info.cmdNo);
			sb.AppendFormat("result   : {0}\n", result);
			sb.AppendFormat("ticketNo : {0}\n", ticketNo);
			sb.AppendFormat("objnum   : {0}\n", objnum);

			return sb.ToString();
		}

	}

}
