/*
 * Maps a 12-byte join notice made of three 4-byte words: the target object's SPID, the joining
 * user's SPID and that user's attribute. ToString prints all three along with the command number.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「Join（入室）」に関する通知内容を受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 1 * sizeof(uint) + 1 * sizeof(uint) + 1 * sizeof(uint))]
	public struct SPS_EVT_JOIN
	{
		/// <summary>
		/// コマンド適用オブジェクトのSPID
		/// </summary>
		[FieldOffset(0)]
		public SPT_SPID objSPID;
		/// <summary>
		/// 入室者のSPID
		/// </summary>
		[FieldOffset(1 * sizeof(uint))]
		public SPT_SPID userSPID;
		/// <summary>
		/// 入室者の属性
		/// </summary>
		[FieldOffset(1 * sizeof(uint) + 1 * sizeof(uint))]
		public SPT_ATTRIB userAttr;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Evt] Join\n");
			// Every value except the command number is read from the notice body; info.srcSPID is
			// not used by this formatter.
			sb.AppendFormat("command  : {0}\n", info.cmdNo);
			sb.AppendFormat("objSPID  : {0}\n", objSPID);
			sb.AppendFormat("userSPID : {0}\n", userSPID);
			sb.AppendFormat("userAttr : {0}\n", userAttr);

			return sb.ToString();
		}
	}
}
