/*
 * A 4-byte packet carrying only the unit ID of the character in a gear burst action, copied out of
 * a raw received buffer by ToPacket.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using SphingoForUnity;

namespace Rpg
{
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = sizeof(int/*unitId*/))]
	public struct RpgSpPacketActivityGearBurst
	{
		[FieldOffset(0)]	public int		unitId ;	// ギアバーストアクション中のキャラクターのユニットID

		public override string ToString()	{	return string.Empty ;	}

		/// <summary>
		/// Copies by dereferencing the pointer, so data must hold at least 4 readable bytes.
		/// </summary>
		public unsafe static RpgSpPacketActivityGearBurst ToPacket(System.IntPtr data)
		{
			RpgSpPacketActivityGearBurst *	p = (RpgSpPacketActivityGearBurst *)data ;
			return *p ;
		}
	}
}
