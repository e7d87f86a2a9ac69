/*
 * Holds two handler pointers and their user-data pointers in a 16-byte block, each in its own
 * 4-byte slot. Command responses use offsets 0 and 4, and notices use offsets 8 and 12.
 */
using System;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// メッセージコールバックを構造体に格納するためのクラス
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4 * 4)]
	public struct SPS_MCCALLBACKS
	{
		/// <summary>
		/// コマンドの通常レスポンスを受け取るハンドラーへのポインター
		/// </summary>
		[FieldOffset(0)]
		public IntPtr cmdfunc;
		/// <summary>
		/// コマンドの通常レスポンスを受け取るハンドラーへ渡されるユーザーデータへのポインター
		/// </summary>
		[FieldOffset(4)]
		public IntPtr cmduserdata;
		/// <summary>
		/// 通知メッセージを受け取るハンドラーへのポインター
		/// </summary>
		[FieldOffset(8)]
		public IntPtr evtfunc;
		/// <summary>
		/// 通知メッセージを受け取るハンドラーへ渡されるユーザーデータへのポインター
		/// </summary>
		[FieldOffset(12)]
		public IntPtr evtuserdata;

		/// <summary>
		/// Clears all four slots to IntPtr.Zero, so the block describes no handler and no user data
		/// until it is filled in.
		/// </summary>
		public void Init()
		{
			cmdfunc = IntPtr.Zero;
			cmduserdata = IntPtr.Zero;
			evtfunc = IntPtr.Zero;
			evtuserdata = IntPtr.Zero;
		}
	}
}
