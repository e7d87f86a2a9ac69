/*
 * Signals through message 2023 that a living Hunter's gatling fire has ended. Apply looks up the
 * hunter by the one-byte id and forwards battleMaster and the hunter to the OnGatlingEnd handler.
 * The packet holds only that id, one byte on the wire, and Execute lets Apply run once per
 * instance.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterGatlingEnd : CommandQueue.CommandBase, IBattleCommand
	{
		struct Packet
		{
			public sbyte id;
		}
		
		Packet packet = new Packet ();
		
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}
		
		public void Apply (BattleMaster battleMaster)
		{
			// An id that resolves to no Hunter, or to a dead one, makes the command do nothing.
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {
				var status	= hunter.Status;

				hunter.SendMessage("OnGatlingEnd", new object[] { battleMaster, hunter });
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
			battleMaster.SendData (2023, packet, Marshal.SizeOf (packet));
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
			return ExportPacket (2023, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
