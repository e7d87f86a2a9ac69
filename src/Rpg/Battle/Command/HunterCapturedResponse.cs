/*
 * Carries the outcome of a saddle capture from one monster: up to four hunter ids packed into one
 * uint, plus the attacker id. SetTargetIds packs the list on the sending side. Apply unpacks it on
 * the receiving side and keeps the hunters that are alive. It then moves the monster to
 * OnCaptureSuccess, OnCaptureFailure or OnIdle, depending on whether the monster's current action
 * order and action parameters resolve and whether any target survived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// サドル捕獲処理
	/// </summary>
	public class HunterCapturedResponse : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// 送受信用データ.
		/// </summary>
		private struct Packet
		{
			/// <summary>対象IDリスト.</summary>
			public uint targetIds;
			/// <summary>攻撃者ID.</summary>
			public sbyte attackerId;
			/// <summary>ダミー.</summary>
			public sbyte dummy;
		}

		private Packet packet = new Packet();

		public HunterCapturedResponse() { }


		/// <summary>
		/// 攻撃者ID.
		/// </summary>
		public int AttackerId
		{
			get { return packet.attackerId; }
			set { packet.attackerId = (sbyte)value; }
		}

		/// <summary>
		/// 対処者ID群.
		/// </summary>
		public void SetTargetIds(int[] targetIds)
		{
			// Each id is stored as id+1 in one byte, so a zero byte marks the end of the list. For
			// example, {0, 2} gives 0x01 and then 0x0103. Only the first four ids are packed, and
			// ids above 254 wrap through the 0xff mask.
			uint copieValue = 0;
			int copieMaxCount = Mathf.Min(targetIds.Length, 4);
			for (int i = 0; i < copieMaxCount; i++)
			{
				copieValue <<= 8;
				copieValue |= (uint)((targetIds[i]+1) & 0xff);
			}

			packet.targetIds = copieValue;
		}


		/// <summary>
		/// サドル捕獲処理の通知を受信
		/// </summary>
		public void Apply(BattleMaster battleMaster)
		{
			var attacker = battleMaster.GetBattler(AttackerId) as Monster;
			if (attacker != null && attacker.Status.IsAlive == true)
			{
				MonsterStatus status = attacker.Status;
				Simulation.SimJsonMonsterActionOrderParamData attackerOrder = status.OrderAttackData.GetActionOrderParam(status.OrderAttackId, status.OrderAttackCount);
				// Without an order entry there is no action parameter, and the monster falls back
				// to OnIdle below.
				Simulation.SimJsonMonsterActionParamData myActionParam = (attackerOrder != null) ? status.OrderAttackData.GetActionParam(attackerOrder.actionType) : null;

				if (myActionParam != null)
				{
					List<Hunter> targets = new List<Hunter>(4); 
					uint copieValue = packet.targetIds;
					// The lowest byte is read first, so the list comes out in reverse packing
					// order. For example, 0x0103 yields id 2, then id 0, and then a zero byte ends
					// the loop. With four packed ids, the loop stops after the fourth byte.
					for (int i = 0; i < 4; ++i)
					{
						int valueId = (int)(copieValue & 0xff) - 1;
						copieValue >>= 8;

						if (valueId < 0)
						{
							break;
						}

						Hunter target = battleMaster.GetBattler(valueId) as Hunter;
						if (target != null && target.Status.IsAlive == true)
						{
							targets.Add(target);
						}
					}

					// Targets that are missing, dead or not hunters are skipped. If none remain,
					// the capture is treated as failed.
					if (targets.Count > 0)
					{
						attacker.SetState(battleMaster, "OnCaptureSuccess", targets.ToArray(), myActionParam);
					}
					else
					{
						attacker.SetState(battleMaster, "OnCaptureFailure", myActionParam);
					}
				}
				else
				{
					attacker.SetState(battleMaster, "OnIdle");
				}
			}
		}
		
		/// <summary>
		/// パケット送信
		/// </summary>
		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.HunterCapturedResponse, packet, Marshal.SizeOf(packet));
		}

		/// <summary>
		/// パケット受信処理
		/// </summary>
		public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			// パケットデータのアンパック.
			Packet unpacker = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
			this.packet = unpacker;

			this.IsDirty = true;
		}

		/// <summary>パケットデータをバイト配列化</summary>
		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return ExportPacket((int)BattleMaster.CommandId.HunterCapturedResponse, chunkBuff, dataSize, Marshal.SizeOf(packet),
				chunkSize =>
				{
					fixed (byte* fixedPointer = &chunkBuff[chunkSize])
					{
						*(Packet*)fixedPointer = packet;
					}
				}
			);
		}
	}
}
