/*
 * Maps the 16-byte GetSetProp response: result and ticket words, a signed property count at byte
 * 6, and a property record from byte 8.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「GetSetProp（プロパティ取得／設定）」コマンドのレスポンスを受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 2 * sizeof(uint) + 2 * sizeof(uint))]
	public struct SPS_RECV_GETSET_PROP_RES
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
		/// プロパティ格納領域の数
		/// </summary>
		[FieldOffset(1 * sizeof(uint) + sizeof(ushort))]
		public short propnum;
		/// <summary>
		/// プロパティ格納領域の毎の情報
		/// </summary>
		[FieldOffset(2 * sizeof(uint))]
		public SPS_RECV_PROPV2_RES property;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Res] GetSetProp\n");
			sb.AppendFormat("command  : {0}\n", info.cmdNo);
			sb.AppendFormat("objSPID  : {0}\n", info.srcSPID);
			sb.AppendFormat("result   : {0}\n", result);
			sb.AppendFormat("ticketNo : {0}\n", ticketNo);
			// The text lists the header values and the sender SPID from the callback data. The
			// property record itself is not printed; only its count, propnum, is.
			sb.AppendFormat("propnum  : {0}\n", propnum);

			return sb.ToString();
		}
	}
}
