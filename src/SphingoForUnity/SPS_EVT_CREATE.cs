/*
 * Maps an 8-byte create notice, with the new object's SPID at offset 0 and its attribute at offset
 * 4, and formats both with the command number.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// Create（START）の通知内容を受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 1 * sizeof(uint) + 1 * sizeof(uint))]
	public struct SPS_EVT_CREATE
	{
		/// <summary>
		/// コマンド適用オブジェクトのSPID
		/// </summary>
		[FieldOffset(0)]
		public SPT_SPID objSPID;
		/// <summary>
		/// コマンド適用オブジェクトの属性
		/// </summary>
		[FieldOffset(1 * sizeof(uint))]
		public SPT_ATTRIB objAttr;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Evt] Create\n");
			sb.AppendFormat("command : {0}\n", info.cmdNo);
			// Unlike the change notices, the SPID printed here comes from the notice body, not
			// from info.srcSPID.
			sb.AppendFormat("objSPID : {0}\n", objSPID);
			sb.AppendFormat("objAttr : {0}\n", objAttr);

			return sb.ToString();
		}
	}
}
