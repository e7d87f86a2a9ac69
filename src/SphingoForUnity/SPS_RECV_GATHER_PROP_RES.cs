/*
 * Maps the 20-byte GatherProp response: result and ticket words, an unsigned object count at byte
 * 6, and from byte 8 a body describing the target objects.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SphingoForUnity
{
	/// <summary>
	/// 「GatherProp（プロパティ集計」コマンドのレスポンスを受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 2	* sizeof(uint) + 3 * sizeof(uint))]
	public struct SPS_RECV_GATHER_PROP_RES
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
		public ushort objnum;
		/// <summary>
		/// 対象オブジェクトの情報
		/// </summary>
		[FieldOffset(2 * sizeof(uint))]
		public SPS_RECV_GATHER_PROP_BODY data;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Res] GatherProperty\n");
			sb.AppendFormat("command  : {0}\n", info.cmdNo);
			sb.AppendFormat("objSPID  : {0}\n", info.srcSPID);
			sb.AppendFormat("result   : {0}\n", result);
			sb.AppendFormat("ticketNo : {0}\n", ticketNo);
			// Only the header is formatted. objnum tells how many objects were gathered, but the
			// body at byte 8 is not walked or printed.
			sb.AppendFormat("objnum   : {0}\n", objnum);

			return sb.ToString();
		}
	}
}
