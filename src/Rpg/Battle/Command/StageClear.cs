/*
 * Battle command carrying a stage number. Apply does nothing, and the work happens in OnReceive.
 * Besides storing the packet, OnReceive checks local state against the announced stage. If the
 * monster side is still alive on that same stage, it logs the mismatch and forces every monster
 * into OnDead, so the clear also takes effect locally.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	public class StageClear : CommandQueue.CommandBase, IBattleCommand
	{
		private struct Packet
		{
			public sbyte stageNo;

			public sbyte dummy;
		}

		private StageClear.Packet packet = default(StageClear.Packet);

		public int StageNo
		{
			get
			{
				return (int)this.packet.stageNo;
			}
			set
			{
				// Values outside -128..127 wrap on the sbyte cast, e.g. 200 becomes -56.
				this.packet.stageNo = (sbyte)value;
			}
		}

		public void Apply(BattleMaster battleMaster)
		{
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.StageClear, this.packet, Marshal.SizeOf(this.packet));
		}

		public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
		{
			if (dataPtr == IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(StageClear.Packet)))
			{
				return;
			}
			StageClear.Packet packet = (StageClear.Packet)Marshal.PtrToStructure(dataPtr, typeof(StageClear.Packet));
			this.packet = packet;
			base.IsDirty = true;
			MonsterCommonStatus monsterCommon = battleMaster.MonsterCommon;
			// Only a clear for the stage now in play, while MonsterCommon still reports alive,
			// triggers the forced kill; a clear for any other stage is just stored.
			if (monsterCommon.IsAlive && battleMaster.Judgment.NowStage == (int)this.packet.stageNo)
			{
				RpgNegotiator negotiator = battleMaster.Negotiator;
				uint lastSender = negotiator.SpClient.LastSender;
				int lifeRate = monsterCommon.GetLifeRate();
				DalreNor.Utils.SendSuspectLog(string.Format("Received StageClear command without clear : {0}, {1}%[{2}/{3}]", lastSender, lifeRate, monsterCommon.Life, monsterCommon.MaxLife));
				// Life is zeroed before any state changes, and monsters already in OnDead are
				// skipped so that state is not entered twice.
				monsterCommon.Life = 0L;
				using (IEnumerator<Monster> enumerator = ((IEnumerable<Monster>)battleMaster.MonsterList).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Monster current = enumerator.Current;
						if (!current.NowState.Equals("OnDead"))
						{
							current.SetState(battleMaster, "OnDead", new object[0]);
						}
					}
				}
			}
		}

		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return base.ExportPacket((int)BattleMaster.CommandId.StageClear, chunkBuff, dataSize, Marshal.SizeOf(this.packet), delegate(int chunkSize)
			{
				fixed (byte* ptr = &chunkBuff[chunkSize])
				{
                    *(StageClear.Packet*)ptr = packet;
				}
			});
		}
	}
}
