/*
 * Wraps one float time adjustment as a battle command. Locally the value is set through AdjustTime
 * and sent with SendPacket. A peer's copy arrives through OnReceive, which overwrites the packet
 * and marks the command dirty. Apply then hands the value to BattleMaster.AdjustQuestTime, and
 * ExportPacketData appends header and packet to a shared chunk buffer.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	public class QuestTimeControl : CommandQueue.CommandBase, IBattleCommand
	{
		private struct Packet
		{
			public float adjustTime;
		}

		private QuestTimeControl.Packet packet = default(QuestTimeControl.Packet);

		public float AdjustTime
		{
			get
			{
				return this.packet.adjustTime;
			}
			set
			{
				this.packet.adjustTime = value;
			}
		}

		public void Apply(BattleMaster battleMaster)
		{
			battleMaster.AdjustQuestTime(this.AdjustTime);
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.QuestTimeControl, this.packet, Marshal.SizeOf(this.packet));
		}

		public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
		{
			// Null or short input is ignored, and the previous packet and IsDirty are left as they
			// were.
			if (dataPtr == IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(QuestTimeControl.Packet)))
			{
				return;
			}
			QuestTimeControl.Packet packet = (QuestTimeControl.Packet)Marshal.PtrToStructure(dataPtr, typeof(QuestTimeControl.Packet));
			this.packet = packet;
			base.IsDirty = true;
		}

		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			// The 4-byte packet is padded to 8 by ExportPacket; the return is the bytes used, or 0
			// if they would not fit.
			return base.ExportPacket((int)BattleMaster.CommandId.QuestTimeControl, chunkBuff, dataSize, Marshal.SizeOf(this.packet), delegate(int chunkSize)
			{
				fixed (byte* ptr = &chunkBuff[chunkSize])
				{
                    *(QuestTimeControl.Packet*)ptr = packet;
				}
			});
		}
	}
}
