/*
 * A fixed-layout packet reporting one attack's outcome: the attacker, the target, the region hit,
 * the damage, six one-byte outcome flags and a counter attack number. It is copied directly from a
 * raw buffer.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using SphingoForUnity;

namespace Rpg
{
	/// <summary>
	/// Size is 16 + 12 = 28 bytes: four ints at 0–15, six byte flags at 16–21, two padding bytes at
	/// 22–23 and counterAttackNo at 24–27. Every offset must match the sender's layout.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16 + 4 * 3)]
	public unsafe struct RpgSpPacketAttackResult
	{
		[FieldOffset(0)]	public int		attackUnitId        ;	/// 攻撃結果を生成した攻撃アクションを起こしたユニットのかユニットID
		[FieldOffset(4)]	public int		targetUnitId        ;	/// 攻撃結果の対象となったキャラクターのユニットID
		[FieldOffset(8)]	public int		targetUnitRegion    ;	/// 攻撃箇所
		[FieldOffset(12)]	public int		damage              ;	/// 与えたダメージ量
		[FieldOffset(16)]	public byte		isDead              ;	/// 対象となったキャラクターが死亡するか
		[FieldOffset(17)]	public byte		isArmor             ;	/// 対象となったキャラクター（建設物）がアーマー状態か。
		[FieldOffset(18)]	public byte		isGuard             ;	/// ガード成功フラグ
		[FieldOffset(19)]	public byte		isMaxCombo          ;	/// コンボの最後の一撃のオンオフ
		[FieldOffset(20)]	public byte		isCounter           ;	/// カウンターヒットしたかどうか
		[FieldOffset(21)]	public byte		isJustGuard         ;	/// ジャスト防御
		[FieldOffset(22)]	public fixed byte	dummy[2]            ;	/// アラインメント境界に合わせる
		[FieldOffset(24)]	public int		counterAttackNo     ;	/// カウンター時割込み入れる特殊攻撃番号

		public override string ToString()	{	return string.Empty ;	}

		/// <summary>
		/// Copies 28 bytes straight from data without validation, so the buffer must be at least
		/// that long.
		/// </summary>
		public unsafe static RpgSpPacketAttackResult ToPacket(System.IntPtr data)
		{
			RpgSpPacketAttackResult *	p = (RpgSpPacketAttackResult *)data ;
			return *p ;
		}
	}
}
