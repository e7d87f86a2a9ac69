/*
 * Declares two fixed-layout packet structs that are exchanged through Sphingo. Explicit offsets
 * pin each field and Size fixes the total. Init checks at run time that sizeof matches that total
 * before the struct is filled and sent.
 */
using System;
using System.Runtime.InteropServices;
using SphingoForUnity;

namespace SphingoSample
{
	// パケット構造体を作成する場合は必ずPack=1,ヘルパー関数付きでサイズを固定しておくこと

	// short(2) → god(4) → bool(1) ⇒ Expicitでサイズ調整
	[StructLayout( LayoutKind.Explicit, Size = 16, Pack = 1 )]
	unsafe public struct SamplePacketTest1
	{
		/// <summary>
		/// Offsets 0, 4, 8 and 12 start every field on a 4-byte boundary, and f at 12 plus its 4
		/// bytes fills the 16-byte Size.
		/// </summary>
		[FieldOffset( 0 )]
		public Int16	s;
		[FieldOffset( 4 )]
		public int		i;
		[FieldOffset( 8 )]
		public bool		b;
		[FieldOffset( 12 )]
		public float	f;

		public void Init()
		{
			// Init only verifies the layout and resets no fields; the caller assigns every field
			// after calling it.
			if ( sizeof( SamplePacketTest1 ) != 16 )
			{
				SphingoDebug.LogError( "SamplePacketTest1 size error. : " + sizeof( SamplePacketTest1 ) );
				SphingoDebug.Break();
			}
		}

		public override string ToString()
		{
			// Fields are printed in s, i, b, f order in both structs, whatever their order in
			// memory, so the status lines read alike.
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			strBuilder.AppendFormat( "s={0}, ", s );
			strBuilder.AppendFormat( "i={0}, ", i );
			strBuilder.AppendFormat( "b={0}, ", b );
			strBuilder.AppendFormat( "f={0}", f );
			return strBuilder.ToString();
		}
	}

	// float(4) → bool(1) → short(2) → god(4) ⇒ Expicitでサイズ調整
	[StructLayout( LayoutKind.Explicit, Size = 12, Pack = 1 )]
	unsafe public struct SamplePacketTest2
	{
		[FieldOffset( 0 )]
		public float	f;
		/// <summary>
		/// U1 marshals b as a single byte, so it occupies only offset 4 and leaves 5 free for s.
		/// </summary>
		[FieldOffset( 4 ), MarshalAs( UnmanagedType.U1 )]
		public bool		b;
		/// <summary>
		/// Pack = 1 lets s sit at the odd offset 5, and i at 8 plus 4 bytes gives the 12-byte Size.
		/// </summary>
		[FieldOffset( 5 )]
		public Int16	s;
		[FieldOffset( 8 )]
		public int		i;

		public void Init()
		{
			if ( sizeof( SamplePacketTest2 ) != 12 )
			{
				SphingoDebug.LogError( "SamplePacketTest2 size error. : " + sizeof( SamplePacketTest2 ) );
				SphingoDebug.Break();
			}
		}

		public override string ToString()
		{
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			strBuilder.AppendFormat( "s={0}, ", s );
			strBuilder.AppendFormat( "i={0}, ", i );
			strBuilder.AppendFormat( "b={0}, ", b );
			strBuilder.AppendFormat( "f={0}", f );
			return strBuilder.ToString();
		}
	}
}
