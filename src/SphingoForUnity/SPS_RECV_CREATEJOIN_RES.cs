/*
 * Maps the 20-byte CreateJoin response: result and ticket words, a flag byte at byte 6 and a pad
 * byte at byte 7, then the lobby, room and game-server SPIDs in the three words from byte 8 on.
 * ToString turns part of this into log text keyed by the command number.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「CreateJoin」のレスポンスを受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 2 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint))]
	public struct SPS_RECV_CREATEJOIN_RES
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
		/// フラグ
		/// </summary>
		[FieldOffset(1 * sizeof(uint) + sizeof(ushort))]
		public byte flag;
		/// <summary>
		/// パディング
		/// </summary>
		[FieldOffset(1 * sizeof(uint) + sizeof(ushort) + sizeof(byte))]
		public byte pad;
		/// <summary>
		/// ロビーのSPID
		/// </summary>
		[FieldOffset(2 * sizeof(uint))]
		public SPT_SPID lobbySPID;
		/// <summary>
		/// ルームのSPID
		/// </summary>
		[FieldOffset(2 * sizeof(uint) + 1 * sizeof(uint))]
		public SPT_SPID roomSPID;
		/// <summary>
		/// ゲームサーバのSPID
		/// </summary>
		[FieldOffset(2 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint))]
		public SPT_SPID gameserverSPID;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			// Only the result, ticket, lobby SPID and room SPID are printed. The flag, pad and
			// gameserverSPID values do not appear in the text, so code that needs them has to read
			// the struct fields directly.
			var sb = new StringBuilder();
			sb.Append("[Res] CreateJoin\n");
			sb.AppendFormat("command    : {0}\n", info.cmdNo);
			sb.AppendFormat("result     : {0}\n", result);
			sb.AppendFormat("ticketNo   : {0}\n", ticketNo);
			sb.AppendFormat("lobby SPID : {0}\n", lobbySPID);
			sb.AppendFormat("room SPID  : {0}\n", roomSPID);


			return sb.ToString();
		}
	}
}
