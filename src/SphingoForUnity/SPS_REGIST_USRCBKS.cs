/*
 * Holds a count at offset 0 followed by a callback table at byte 4, in a 16-byte block.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
	/// <summary>
	/// MCコールバック登録構造体
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = sizeof(int) + 3 * sizeof(int))]

	public struct SPS_REGIST_USRCBKS
	{
		/// <summary>
		/// データの数
		/// </summary>
		[FieldOffset(0)]
		public int num;
		/// <summary>
		/// コールバック関数テーブル
		/// </summary>
		[FieldOffset(sizeof(int))]
		public SPS_REGIST_USR_CALLBACK cbks;

		/// <summary>
		/// Resets the block to an empty registration: a count of zero, and a table reset through
		/// its own Init.
		/// </summary>
		public void Init()
		{
			num = 0;
			cbks.Init();
		}
	}
}
