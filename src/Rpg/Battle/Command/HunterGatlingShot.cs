/*
 * Triggers one gatling shot on a living Hunter. The one-byte packet carries the hunter id, is sent
 * or exported as message 2022 and is refilled from received bytes by OnReceive. Execute runs Apply
 * once, and Apply forwards battleMaster and the hunter to the OnGatlingShot handler.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterGatlingShot : CommandQueue.CommandBase, IBattleCommand
	{
		struct Packet
		{
			public sbyte id;
		}
		
		Packet packet = new Packet ();
		
		/// <summary>
		/// The id is cast to sbyte, so 130 is stored and read back as -126.
		/// </summary>
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}
		
		public void Apply (BattleMaster battleMaster)
		{
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {
				hunter.SendMessage("OnGatlingShot", new object[] { battleMaster, hunter });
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
			battleMaster.SendData (2022, packet, Marshal.SizeOf (packet));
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
			return ExportPacket (2022, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				// fixed pins chunkBuff while the packet struct is copied byte for byte into it at
				// index chunkSize, the position handed in by the base ExportPacket.
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
