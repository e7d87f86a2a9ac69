/*
 * Kills a Hunter on command. The one-byte packet names the target and travels as message 1032, and
 * Apply calls Death on the target, passing the target itself as the second argument. Execute lets
 * this happen at most once per instance.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterKill : CommandQueue.CommandBase, IBattleCommand
	{
		struct Packet
		{
			public sbyte targetId;
		}
		
		Packet packet = new Packet ();
		
		public int TargetId {
			get { return (int)packet.targetId; }
			set { packet.targetId = (sbyte)value; }
		}

		public void Apply (BattleMaster battleMaster)
		{
			Hunter hunterTarget = battleMaster.GetBattler (TargetId) as Hunter;
			// A target that is missing, not a Hunter or already dead is skipped, so Death is
			// called only on a living Hunter.
			if (hunterTarget == null || !hunterTarget.Status.IsAlive)
				return;

			hunterTarget.Death(battleMaster, hunterTarget);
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
			battleMaster.SendData (1032, packet, Marshal.SizeOf (packet));
		}
		
		public void OnReceive (BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			// A null pointer, or fewer bytes than the one-byte packet, is ignored, leaving the
			// previous target and IsDirty as they were.
			if (dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf (typeof(Packet)))
				return;
			Packet tp = (Packet)Marshal.PtrToStructure (dataPtr, typeof(Packet));
			this.packet = tp;
			this.IsDirty = true;
		}
		
		public unsafe int ExportPacketData (byte[] chunkBuff, int dataSize)
		{
			return ExportPacket (1032, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
