/*
 * Switches a living Hunter to another mode. The 2-byte packet carries the hunter id and the
 * selected mode id and travels as message 2018, and Apply calls SetState with OnModeChange and
 * SelectId. As with the magic potion command, the change is refused while the NoCancelAction bit
 * is set, unless the hunter's current state is OnStun.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterModeChange : CommandQueue.CommandBase, IBattleCommand
	{
		struct Packet
		{
			public sbyte id;
			public sbyte selectId;
		}
		
		Packet packet = new Packet ();
		
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}

		/// <summary>
		/// SelectId is narrowed to sbyte, so only values in -128..127 reach SetState unchanged.
		/// </summary>
		public int SelectId {
			get { return (int)packet.selectId; }
			set { packet.selectId = (sbyte)value; }
		}
		
		public void Apply (BattleMaster battleMaster)
		{
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {
				// While NoCancelAction is set, only a current state equal to OnStun lets the mode
				// change through.
				if((hunter.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0
				   || hunter.NowState.Equals("OnStun"))
					hunter.SetState(battleMaster, "OnModeChange", new object[] {SelectId});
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
			battleMaster.SendData (2018, packet, Marshal.SizeOf (packet));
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
			return ExportPacket (2018, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
