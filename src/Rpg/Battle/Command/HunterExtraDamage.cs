/*
 * Carries one damage hit against a Hunter as a fixed-layout packet. The properties read and write
 * the packet fields, SendPacket and ExportPacketData emit it under message number 1005, and
 * OnReceive overwrites it from raw received bytes. Execute runs Apply at most once per instance.
 * Apply looks up both battlers by id and hands the life and damage values to the target's
 * ApplyDamage.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterExtraDamage : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// Pack = 4 lets the two longs sit on 4-byte boundaries. With the dummy byte the fields
		/// total 8+8+1+1+1+1 = 20 bytes, which is the size Marshal.SizeOf reports and the size each
		/// send and export uses.
		/// </summary>
		[StructLayout (LayoutKind.Sequential, Pack = 4)]
		struct Packet
		{
			public long life;
			public long damage;
			public sbyte affecterId;
			public sbyte targetId;
			public byte damageType;
			public byte dummy;
		}
		
		Packet packet = new Packet ();
		
		public long Life {
			get { return packet.life; }
			set { packet.life = value; }
		}

		public long Damage {
			get { return packet.damage; }
			set { packet.damage = value; }
		}

		/// <summary>
		/// Ids are stored as sbyte, so only -128..127 survive the round trip; setting 200 stores
		/// -56 and reads back -56.
		/// </summary>
		public int AffecterId {
			get { return (int)packet.affecterId; }
			set { packet.affecterId = (sbyte)value; }
		}
		
		public int TargetId {
			get { return (int)packet.targetId; }
			set { packet.targetId = (sbyte)value; }
		}

		public DamageType DamageType {
			get { return (DamageType)packet.damageType; }
			set { packet.damageType = (byte)value; }
		}

		public void Apply (BattleMaster battleMaster)
		{
			Hunter hunterTarget = battleMaster.GetBattler (TargetId) as Hunter;
			// A missing, non-Hunter or dead target drops the hit. The affecter is looked up
			// afterwards without any check of its own.
			if (hunterTarget == null || !hunterTarget.Status.IsAlive)
				return;

			Battler battlerInvoke = battleMaster.GetBattler (AffecterId);
			hunterTarget.ApplyDamage(battleMaster, battlerInvoke, Life, Damage, DamageType);
		}

		public void Execute (BattleMaster battleMaster)
		{
			// IsApplied is set before Apply runs, so repeated Execute calls on the same instance
			// apply the damage only once.
			if (IsApplied == false) {
				IsApplied = true;
				this.Apply (battleMaster);
			}
		}
		
		public void SendPacket (BattleMaster battleMaster)
		{
			battleMaster.SendData (1005, packet, Marshal.SizeOf (packet));
		}
		
		public void OnReceive (BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			if (dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf (typeof(Packet)))
				return;
			Packet tp = (Packet)Marshal.PtrToStructure (dataPtr, typeof(Packet));
			this.packet = tp;
			this.IsDirty = true;
		}
		
		public unsafe int ExportPacketData (byte[] chunkBuff, int dataSize)
		{
			return ExportPacket (1005, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
