/*
 * Uses a magic potion for a living Hunter. The 2-byte packet carries the hunter id plus a dummy
 * byte and travels as message 2017, and Apply sends OnInvokeMagicPotion with battleMaster and the
 * hunter. The potion is allowed when the NoCancelAction bit is clear, and also while the hunter is
 * in the OnStun state even if that bit is set.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterMagicPotion : CommandQueue.CommandBase, IBattleCommand
	{
		struct Packet
		{
			public sbyte id;
			public sbyte dummy;
		}
		
		Packet packet = new Packet ();
		
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}
		
		public void Apply (BattleMaster battleMaster)
		{
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {
				// Stun is the one exception to the no-cancel rule here. For example, with
				// NoCancelAction set and the state OnIdle the command is dropped, while with the
				// state OnStun it goes through.
				if((hunter.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0
				   || hunter.NowState.Equals("OnStun"))
					hunter.SendMessage("OnInvokeMagicPotion", new object[] { battleMaster, hunter });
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
			battleMaster.SendData (2017, packet, Marshal.SizeOf (packet));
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
			return ExportPacket (2017, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
