/*
 * Battle command with an empty payload that makes BattleMaster reset the chain combo when applied.
 * It takes the same send, receive and export path as the other commands, but because the packet
 * has no fields only its command id and header carry meaning.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	public class ResetChainCombo : CommandQueue.CommandBase, IBattleCommand
	{
		private struct Packet
		{
		}

		private ResetChainCombo.Packet packet = default(ResetChainCombo.Packet);

		public void Apply(BattleMaster battleMaster)
		{
			battleMaster.ResetChainCombo();
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.ResetChainCombo, this.packet, Marshal.SizeOf(this.packet));
		}

		public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
		{
			// Even with no fields, the received size must reach Marshal.SizeOf of the empty struct
			// before IsDirty is set.
			if (dataPtr == IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(ResetChainCombo.Packet)))
			{
				return;
			}
			ResetChainCombo.Packet packet = (ResetChainCombo.Packet)Marshal.PtrToStructure(dataPtr, typeof(ResetChainCombo.Packet));
			this.packet = packet;
			base.IsDirty = true;
		}

		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return base.ExportPacket((int)BattleMaster.CommandId.ResetChainCombo, chunkBuff, dataSize, Marshal.SizeOf(this.packet), delegate(int chunkSize)
			{
				fixed (byte* ptr = &chunkBuff[chunkSize])
				{
                    *(ResetChainCombo.Packet*)ptr = packet;
				}
			});
		}
	}
}
