/*
 * Removes one condition-resistance factor from a hunter. The packet holds the factor as a short,
 * plus the affecter and target ids as one sbyte each. If the target is a living hunter, Apply
 * deactivates that Hunter.ConditionFlagFactor on its ConditionFlag. Unlike the condition clear,
 * there is no all-factors value here. The packet is copied raw when sending, exporting and
 * receiving under the HunterClearConditionFlag id.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// 状態異常耐性因子の解除の通知
	/// </summary>
	public class HunterClearConditionFlag : CommandQueue.CommandBase, IBattleCommand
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

		public HunterClearConditionFlag() { }


		/// <summary>
		/// 状態異常因子.
		/// </summary>
		public Hunter.ConditionFlagFactor Factor
		{
			get { return (Hunter.ConditionFlagFactor)packet.factor;  }
			// Enum values outside the short range wrap when stored.
			set { packet.factor = (short)value; }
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
				// AffecterId is not used. Only the target and the factor decide what is cleared.
				target.ConditionFlag.Deactivate(this.Factor);
			}
		}

		/// <summary>
		/// パケット送信
		/// </summary>
		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.HunterClearConditionFlag, packet, Marshal.SizeOf(packet));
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
			return ExportPacket((int)BattleMaster.CommandId.HunterClearConditionFlag, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
