/*
 * Battle command carrying monster damage, the dealing battler's id and an SP-attack flag. Apply
 * resolves the battler to a Hunter and applies positive damage through
 * BattleMaster.ApplySubstituteMonsterDamage. It then fires the hunter's ability timings against
 * the leader monster. Otherwise the packet follows the same send, receive and export path as the
 * other commands.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	public class SubstituteMonsterDamage : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// The long sits at 0, the sbyte at 8 and the byte at 9; Pack = 4 rounds the size to 12,
		/// which is padded to 16 on export.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		private struct Packet
		{
			public long damage;

			public sbyte attackerId;

			public byte isSpAttack;
		}

		private SubstituteMonsterDamage.Packet packet = default(SubstituteMonsterDamage.Packet);

		public long Damage
		{
			get
			{
				return this.packet.damage;
			}
			set
			{
				this.packet.damage = value;
			}
		}

		public int AttackerId
		{
			get
			{
				return (int)this.packet.attackerId;
			}
			set
			{
				this.packet.attackerId = (sbyte)value;
			}
		}

		public bool IsSpAttack
		{
			get
			{
				return this.packet.isSpAttack != 0;
			}
			set
			{
				// The setter writes only 0 or 1, but any nonzero received byte reads back as true.
				this.packet.isSpAttack = (value ? (byte)1 : (byte)0);
			}
		}

		public void Apply(BattleMaster battleMaster)
		{
			Hunter hunter = battleMaster.GetBattler(this.AttackerId) as Hunter;
			// A missing or non-Hunter battler skips both the damage and every ability timing
			// below.
			if (hunter == null)
			{
				return;
			}
			if (this.Damage > 0L)
			{
				battleMaster.ApplySubstituteMonsterDamage(hunter, this.Damage);
			}
			Monster leaderMonster = battleMaster.LeaderMonster;
			if (this.Damage > 0L)
			{
				// Special attacks trigger the SP hit timing and normal hits the combo hit timing, only
				// when damage is positive.
				if (this.IsSpAttack)
				{
					hunter.Ability.AffectAny(battleMaster, hunter, leaderMonster, Rpg.Ability.TEffectTiming.EffectTiming_HitSpAttack);
				}
				else
				{
					hunter.Ability.AffectAny(battleMaster, hunter, leaderMonster, Rpg.Ability.TEffectTiming.EffectTiming_HitCombo);
				}
			}
			// HitNormal fires for every resolved hunter, even when damage is zero or negative, and
			// always after the SP or combo timing.
			hunter.Ability.AffectAny(battleMaster, hunter, leaderMonster, Rpg.Ability.TEffectTiming.EffectTiming_HitNormal);
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.SubstituteMonsterDamage, this.packet, Marshal.SizeOf(this.packet));
		}

		public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
		{
			if (dataPtr == IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(SubstituteMonsterDamage.Packet)))
			{
				return;
			}
			SubstituteMonsterDamage.Packet packet = (SubstituteMonsterDamage.Packet)Marshal.PtrToStructure(dataPtr, typeof(SubstituteMonsterDamage.Packet));
			this.packet = packet;
			base.IsDirty = true;
		}

		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return base.ExportPacket((int)BattleMaster.CommandId.SubstituteMonsterDamage, chunkBuff, dataSize, Marshal.SizeOf(this.packet), delegate(int chunkSize)
			{
				fixed (byte* ptr = &chunkBuff[chunkSize])
				{
                    *(SubstituteMonsterDamage.Packet*)ptr = packet;
				}
			});
		}
	}
}
