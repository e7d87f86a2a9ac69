/*
 * Battle command carrying a gear-burst damage amount and the id of the battler that dealt it. The
 * packet is filled by the setters or by OnReceive. Apply looks the battler up and, if it is a
 * Hunter and the damage is positive, passes both to
 * BattleMaster.ApplySubstituteMonsterGearBurstDamage.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	public class SubstituteGearBurstDamage : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// With Pack = 4 the long plus sbyte marshal to 12 bytes, which ExportPacket pads to 16.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		private struct Packet
		{
			public long damage;

			public sbyte attackerId;
		}

		private SubstituteGearBurstDamage.Packet packet = default(SubstituteGearBurstDamage.Packet);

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

		public void Apply(BattleMaster battleMaster)
		{
			Hunter hunter = battleMaster.GetBattler(this.AttackerId) as Hunter;
			// An id that resolves to no battler, or to one that is not a Hunter, drops the command
			// silently.
			if (hunter == null)
			{
				return;
			}
			// Zero or negative damage is discarded without effect.
			if (this.Damage > 0L)
			{
				battleMaster.ApplySubstituteMonsterGearBurstDamage(hunter, this.Damage);
			}
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.SubstituteGearBurstDamage, this.packet, Marshal.SizeOf(this.packet));
		}

		public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
		{
			if (dataPtr == IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(SubstituteGearBurstDamage.Packet)))
			{
				return;
			}
			SubstituteGearBurstDamage.Packet packet = (SubstituteGearBurstDamage.Packet)Marshal.PtrToStructure(dataPtr, typeof(SubstituteGearBurstDamage.Packet));
			this.packet = packet;
			base.IsDirty = true;
		}

		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return base.ExportPacket((int)BattleMaster.CommandId.SubstituteGearBurstDamage, chunkBuff, dataSize, Marshal.SizeOf(this.packet), delegate(int chunkSize)
			{
				fixed (byte* ptr = &chunkBuff[chunkSize])
				{
                    *(SubstituteGearBurstDamage.Packet*)ptr = packet;
				}
			});
		}
	}
}
