/*
 * Maps a 4-byte delete notice holding only the affected object's SPID, and formats it with the
 * command number from the callback data.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// Delete（DELETE）の通知内容を受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 1 * sizeof(uint))]
	public struct SPS_EVT_DELETE
	{
		/// <summary>
		/// コマンド適用オブジェクトのSPID
		/// </summary>
		[FieldOffset(0)]
		public SPT_SPID objSPID;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Evt] Delete\n");
			sb.AppendFormat("command : {0}\n", info.cmdNo);
			// The SPID printed is the one carried in the notice body itself.
			sb.AppendFormat("objSPID : {0}\n", objSPID);

			return sb.ToString();
		}
	}
}
