/*
 * Maps the 12-byte response to an application command: a result word, a ticket word, and at offset
 * 8 a raw pointer to data whose format each application decides.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「Application」のレスポンスを受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 2 * sizeof(uint) + 1 * sizeof(uint))]
	public struct SPS_RECV_APP_RES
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
		/// オプションデータ格納領域へのポインター
		/// 個々のアプリケーションで値を決めて 使う
		/// </summary>
		[FieldOffset(2 * sizeof(uint))]
		public unsafe void* data;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			// The data pointer is never dereferenced here. The text holds only the result, the
			// ticket and the sender SPID taken from the callback data.
			var sb = new StringBuilder();
			sb.Append("[Res] Application\n");
			sb.AppendFormat("command  : {0}\n", info.cmdNo);
			sb.AppendFormat("objSPID  : {0}\n", info.srcSPID);
			sb.AppendFormat("result   : {0}\n", result);
			sb.AppendFormat("ticketNo : {0}\n", ticketNo);

			return sb.ToString();
		}

	}

}
