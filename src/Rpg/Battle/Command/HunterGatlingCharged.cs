/*
 * Tells a living Hunter, chosen by id, that its gatling charge finished, and passes along a short
 * result value. The packet travels as message 2021 through SendPacket or ExportPacketData and is
 * refilled by OnReceive. Execute guards Apply so that it runs once per instance.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterGatlingCharged : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// Default sequential layout puts one padding byte after id so that resValue sits at offset
		/// 2, making the packet 4 bytes.
		/// </summary>
		struct Packet
		{
			public sbyte id;
			public short resValue;
		}
		
		Packet packet = new Packet ();
		
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}

		/// <summary>
		/// Narrowed to short, so values outside -32768..32767 wrap; for example, 40000 becomes
		/// -25536.
		/// </summary>
		public int ResValue {
			get { return (int)packet.resValue; }
			set { packet.resValue = (short)value; }
		}
		
		public void Apply (BattleMaster battleMaster)
		{
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {
				// The handler is picked by this name string, and battleMaster, the hunter and
				// ResValue arrive together as one object array.
				hunter.SendMessage("OnGatringCharged", new object[] { battleMaster, hunter , ResValue});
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
			battleMaster.SendData (2021, packet, Marshal.SizeOf (packet));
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
			return ExportPacket (2021, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
