/*
 * Maps the 24-byte GetTimeOfDay response: result and ticket words with a reserved short at byte 6,
 * then four signed 4-byte times from byte 8. The times are client seconds and microseconds,
 * followed by distributor seconds and microseconds.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「GetTimeOfDay」のレスポンスを受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size =  2 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint))]
	public struct SPS_RECV_GET_TIME_OF_DAY_RES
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
		/// クライアント時刻(秒)
		/// </summary>
		[FieldOffset(2 * sizeof(uint))]
		public int client_time_sec;
		/// <summary>
		/// クライアント時刻(マイクロ秒)
		/// </summary>
		[FieldOffset(2 * sizeof(uint) + 1 * sizeof(uint))]
		public int client_time_usec;
		/// <summary>
		/// ディストリビュータ時刻(秒)
		/// </summary>
		[FieldOffset(2 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint))]
		public int Distributor_time_sec;
		/// <summary>
		/// ディストリビュータ時刻(マイクロ秒)
		/// </summary>
		[FieldOffset(2 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint))]
		public int Distributor_time_usec;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			// Each time field is printed raw. Seconds and microseconds are not combined, and no
			// client-to-distributor offset is worked out here. As an example of such an offset,
			// distributor 100 s 250000 µs minus client 99 s 750000 µs gives 0.5 s.
			var sb = new StringBuilder();
			sb.Append("[Res] GetTimeOfDay\n");
			sb.AppendFormat("command  : {0}\n", info.cmdNo);
			sb.AppendFormat("objSPID  : {0}\n", info.srcSPID);
			sb.AppendFormat("result   : {0}\n", result);
			sb.AppendFormat("ticketNo : {0}\n", ticketNo);
			sb.AppendFormat("client_time_sec  : {0}\n", client_time_sec);
			sb.AppendFormat("client_time_usec : {0}\n", client_time_usec);
			sb.AppendFormat("Distributor_time_sec  : {0}\n", Distributor_time_sec);
			sb.AppendFormat("Distributor_time_usec : {0}\n", Distributor_time_usec);


			return sb.ToString();
		}

	}

}
