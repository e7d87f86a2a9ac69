/*
 * Removes condition effects from one hunter. Factor -1 asks for all of them through
 * DeactivateAspectAll(-1); any other value is cast to Hunter.ConditionFactor and deactivated
 * alone. Apply runs only for a living hunter found by TargetId, and AffecterId is carried but not
 * read. The packet is four bytes, copied raw when sending, exporting and receiving under the
 * HunterClearCondition id.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// 状態異常因子の解除の通知
	/// </summary>
	public class HunterClearCondition : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// 送受信用データ.
		/// </summary>
		private struct Packet
		{
			/// <summary>因子.</summary>
			public short factor;
			/// <summary>影響者のモンスターID.</summary>
			public sbyte affecterId;
			/// <summary>対象のモンスターID.</summary>
			public sbyte targetId;
		}

		private Packet packet = new Packet();

		public HunterClearCondition() { }


		/// <summary>
		/// 状態異常因子.
		/// </summary>
		public Hunter.ConditionFactor Factor
		{
			get { return (Hunter.ConditionFactor)packet.factor;  }
			set { packet.factor = (short)value; }
		}

		/// <summary>
		/// 全解除判定.
		/// </summary>
		public bool IsAllFactor
		{
			get { return packet.factor == -1; }
			// Setting false does nothing. Setting Factor afterwards overwrites the -1, so set
			// IsAllFactor last when clearing everything.
			set { if (value == true) { packet.factor = -1; } }
		}

		/// <summary>
		/// 影響者のモンスターID.
		/// </summary>
		public int AffecterId
		{
			get { return packet.affecterId; }
			set { packet.affecterId = (sbyte)value; }
		}

		/// <summary>
		/// 対象のモンスターID.
		/// </summary>
		public int TargetId
		{
			get { return packet.targetId; }
			set { packet.targetId = (sbyte)value; }
		}


		/// <summary>
		/// 状態異常因子の解除の通知を受信
		/// </summary>
		public void Apply(BattleMaster battleMaster)
		{
			var target = battleMaster.GetBattler(TargetId) as Hunter;
			if (target != null && target.Status.IsAlive == true)
			{
				if (IsAllFactor == true)
				{
					// This branch handles the -1 case. A Factor whose numeric value is -1 also
					// lands here.
					target.Condition.DeactivateAspectAll(-1);
				}
				else
				{
					target.Condition.Deactivate(this.Factor);
				}
			}
		}

		/// <summary>
		/// パケット送信
		/// </summary>
		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.HunterClearCondition, packet, Marshal.SizeOf(packet));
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
			return ExportPacket((int)BattleMaster.CommandId.HunterClearCondition, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
