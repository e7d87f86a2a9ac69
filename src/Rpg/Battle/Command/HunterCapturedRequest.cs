/*
 * Notifies that a saddle capture reached its target. The packet holds attacker and target ids and
 * a guard flag stored as one byte. On Apply, the attacker is looked up as a Monster and, only
 * while it is alive, receives an OnCaptureResponse message carrying the target id and the guard
 * flag. Sending, exporting and receiving copy the packet as raw bytes under the
 * HunterCapturedRequest id.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// サドル捕獲の通知
	/// </summary>
	public class HunterCapturedRequest : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// 送受信用データ.
		/// </summary>
		private struct Packet
		{
			/// <summary>攻撃者ID.</summary>
			public int attackerId;
			/// <summary>攻撃対象のID.</summary>
			public int targetId;
			/// <summary>防御判定.</summary>
			public byte isGuard;
		}

		private Packet packet = new Packet();

		public HunterCapturedRequest() { }


		/// <summary>
		/// 攻撃者ID.
		/// </summary>
		public int AttackerId
		{
			get { return packet.attackerId; }
			set { packet.attackerId = value; }
		}

		/// <summary>
		/// 攻撃対象のID.
		/// </summary>
		public int TargetId
		{
			get { return packet.targetId; }
			set { packet.targetId = value; }
		}

		/// <summary>
		/// 防御判定.
		/// </summary>
		public bool IsGuard
		{
			// Any nonzero byte reads as true, and the setter always writes 1 or 0.
			get { return packet.isGuard == 0 ? false : true; }
			set { packet.isGuard = value == true ? (byte)1 : (byte)0; }
		}


		/// <summary>
		/// サドル狩人に乗った通知を受信
		/// </summary>
		public void Apply(BattleMaster battleMaster)
		{
			var attacker = battleMaster.GetBattler(AttackerId) as Monster;
			if (attacker != null && attacker.Status.IsAlive == true)
			{
				// The arguments travel as one object array in the order target id, then guard
				// flag, so the receiving handler must unpack them in that order.
				attacker.SendMessage("OnCaptureResponse", new object[] { TargetId, IsGuard });
			}
		}
		
		/// <summary>
		/// 自身が所有する行動コマンドを実行する
		/// </summary>
		public void Execute(BattleMaster battleMaster)
		{
			// Guarded by IsApplied, so the message is sent only once per instance.
			if (IsApplied == false)
			{
				IsApplied = true;
				Apply(battleMaster);
			}
		}

		/// <summary>
		/// パケット送信
		/// </summary>
		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.HunterCapturedRequest, packet, Marshal.SizeOf(packet));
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
			return ExportPacket((int)BattleMaster.CommandId.HunterCapturedRequest, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
