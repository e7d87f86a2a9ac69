/*
 * Maps an 8-byte property-change notice: a property number at offset 0 and a 4-byte data word at
 * offset 4. Per its doc comment, the data word holds either the value itself or a pointer,
 * depending on dataSize.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// 「ChangeProperty（プロパティ値変更）」に関する通知内容を受け取る構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = sizeof(int) + sizeof(int))]
	public struct SPS_EVT_CHG_PROP
	{
		/// <summary>
		/// 変更されたプロパティ番号
		/// </summary>
		[FieldOffset(0)]
		public int propNum;
		/// <summary>
		/// dataSize以下のときは、プロパティの数値、
		/// より大きいときは、プロパティ格納領域へのポインター
		/// </summary>
		[FieldOffset(sizeof(int))]
		public int data;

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
			sb.AppendFormat("objSPID : {0}\n", info.srcSPID);
			// The data word is not printed, so the text is the same whether it holds a value or a
			// pointer.
			sb.AppendFormat("propNum : {0}\n", propNum);

			return sb.ToString();
		}
	}
}
