/*
 * Turns guarding on or off for a living Hunter. The packet carries the hunter id and a guard flag
 * and is sent or exported as message 2005. Apply compares the request with the hunter's current
 * guard state and action policy before calling SetState.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterGuard : CommandQueue.CommandBase, IBattleCommand
	{
		struct Packet
		{
			public sbyte id;
			public byte isGuard;
		}
		
		Packet packet = new Packet ();
		
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}
		
		/// <summary>
		/// Stored as one byte: 0 reads as false and any other received byte reads as true, while
		/// the setter writes only 0 or 1.
		/// </summary>
		public bool IsGuard {
			get { return packet.isGuard == 0 ? false : true; }
			set {packet.isGuard = value ? (byte)1 : (byte)0; }
		}
		
		public void Apply (BattleMaster battleMaster)
		{
			//バトル側
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {

				HunterStatus		status = hunter.Status;

				// Guard is entered only when it is requested, the NoCancelAction bit is clear and
				// the hunter is not already guarding. Every other case drops an existing guard, so
				// a guard request that arrives during a no-cancel action while already guarding
				// leads to OnUnguard.
				if(IsGuard && (status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0)
				{
					if(!status.IsGuard)
					{
						hunter.SetState(battleMaster, "OnGuard", new object[] {});
					}
				}
				else if(status.IsGuard)
				{
					hunter.SetState(battleMaster, "OnUnguard", new object[] {});
				}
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
			battleMaster.SendData (2005, packet, Marshal.SizeOf (packet));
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
			return ExportPacket (2005, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
