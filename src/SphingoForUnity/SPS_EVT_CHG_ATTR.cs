/*
 * Maps a 4-byte attribute-change notice whose only field is the new attribute value, and renders
 * it with the command number and sender SPID from the callback data.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「ChangeAttribute（属性変更）」に関する通知内容を受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
	public struct SPS_EVT_CHG_ATTR
	{
		/// <summary>
		/// 変更後の属性値
		/// </summary>
		[FieldOffset(0)]
		public SPT_ATTRIB newAttr;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Evt] ChangeAttr\n");
			sb.AppendFormat("command : {0}\n", info.cmdNo);
			// The object is identified by info.srcSPID, because the notice body carries no SPID.
			sb.AppendFormat("objSPID : {0}\n", info.srcSPID);
			sb.AppendFormat("newAttr : {0}\n", newAttr);

			return sb.ToString();
		}
	}
}
