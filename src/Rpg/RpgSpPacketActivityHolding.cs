/*
 * A 32-byte holding-action packet: the shared attack packet fills bytes 0–27 and the attack start
 * time follows at byte 28, read from a raw buffer by ToPacket.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using SphingoForUnity;

namespace Rpg
{
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 28 + sizeof(float)	)]
	public struct RpgSpPacketActivityHolding
	{
		[FieldOffset(0)]	public RpgSpPacketActivityAttack	attackParam	;
		//	---	ここから独自
		[FieldOffset(28)]	public float				spAttackTime ;	/// 攻撃開始時間

		public override string ToString()
		{	return string.Empty	;	}

		/// <summary>
		/// Casts the pointer and copies the struct, so data must point to at least 32 readable
		/// bytes laid out as above.
		/// </summary>
		public unsafe static RpgSpPacketActivityHolding ToPacket(System.IntPtr data)
		{
			RpgSpPacketActivityHolding *	p = (RpgSpPacketActivityHolding *)data ;
			return *p ;
		}
	}
}
