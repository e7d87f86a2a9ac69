/*
 * A 4-byte packet carrying only the unit ID of the character that dodged, copied out of a raw
 * received buffer by ToPacket.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using SphingoForUnity;

namespace Rpg
{
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = sizeof(int/*unitId*/))]
	public struct RpgSpPacketActivityDodge
	{
		[FieldOffset(0)]	//	int 	unitId ;	回避したキャラクターのユニットID
		public int				unitId ;

		public override string ToString()	{	return string.Empty ;	}

		/// <summary>
		/// Copies by dereferencing the pointer, so data must hold at least 4 readable bytes.
		/// </summary>
		public unsafe static RpgSpPacketActivityDodge ToPacket(System.IntPtr data)
		{
			RpgSpPacketActivityDodge *	p = (RpgSpPacketActivityDodge *)data ;
			return *p ;
		}
	}
}
