/*
 * Starts a monster burst for a living Hunter by calling SetState with OnMonsterBurst and an empty
 * argument array. The packet follows the gear burst layout of hunter id, invoker id, gear type and
 * invoke kind, 4 bytes in all, and travels as message 2030. Execute runs Apply once per instance.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterMonsterBurst : CommandQueue.CommandBase, IBattleCommand
	{
		struct Packet
		{
			public sbyte id;
			public sbyte invokerId;
			public byte gearType;
			public byte invoke;
		}
		
		Packet packet = new Packet ();
		
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}

		public int InvokerId {
			get { return (int)packet.invokerId; }
			set { packet.invokerId = (sbyte)value; }
		}
		
		public GearType GearType {
			get { return (GearType)packet.gearType; }
			set { packet.gearType = (byte)value; }
		}

		public GearBurstInvokeType Invoke {
			get { return (GearBurstInvokeType)packet.invoke; }
			set { packet.invoke = (byte)value; }
		}
		
		public void Apply (BattleMaster battleMaster)
		{
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			// Unlike the guard or holding commands, no action policy is checked, so the state
			// change reaches any living Hunter that the id resolves to.
			if (hunter != null && hunter.Status.IsAlive) {
				hunter.SetState(battleMaster, "OnMonsterBurst", new object[] {});
			}
		}
		
		public void Execute (BattleMaster battleMaster)
		{
			if (IsApplied == false) {
				IsApplied = true;
				this.Apply (battleMaster);
			}
		}
		
		public void SendPacket (BattleMaster battleMaster)
		{
			battleMaster.SendData (2030, packet, Marshal.SizeOf (packet));
		}
		
		public void OnReceive (BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			// Received data shorter than the 4-byte packet is ignored, and the previous packet
			// stays in place.
			if (dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf (typeof(Packet)))
				return;
			Packet tp = (Packet)Marshal.PtrToStructure (dataPtr, typeof(Packet));
			this.packet = tp;
			this.IsDirty = true;
		}
		
		public unsafe int ExportPacketData (byte[] chunkBuff, int dataSize)
		{
			return ExportPacket (2030, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
