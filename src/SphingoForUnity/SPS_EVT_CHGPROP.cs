/*
 * Maps a 12-byte property-change notice: a 4-byte property number, then a property record starting
 * at byte 4. ToString renders it as log text.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「ChangeProperty（プロパティ値変更）」に関する通知内容を受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = sizeof(int) + 2 * sizeof(int))]
	public struct SPS_EVT_CHGPROP
	{
		/// <summary>
		/// 変更されたプロパティ番号
		/// </summary>
		[FieldOffset(0)]
		public int propNum;
		/// <summary>
		/// プロパティ格納領域の毎の情報
		/// </summary>
		[FieldOffset(sizeof(int))]
		public SPS_RECV_PROPV2_RES property;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			var sb = new StringBuilder();
			sb.Append("[Evt] ChangeProp\n");
			sb.AppendFormat("command : {0}\n", info.cmdNo);
			// Only the header values are printed, and the property record is left out of the text.
			// The object line uses the sender SPID from the callback data, since this struct holds
			// no SPID of its own.
			sb.AppendFormat("objSPID : {0}\n", info.srcSPID);
			sb.AppendFormat("propNum : {0}\n", propNum);

			return sb.ToString();
		}
	}
}
