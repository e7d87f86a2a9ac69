/*
 * Applies a condition-resistance factor to one hunter. The packet is laid out with Pack = 4 and
 * holds two long values, the factor, and the affecter and target ids: 20 bytes in all. If the
 * target is a living hunter, Apply passes the factor and values to SetConditionFlag along with the
 * affecting monster, which is null when AffecterId names no monster. Packet bytes are sent,
 * exported and received raw under the HunterConditionFlag id.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// 状態異常耐性因子の通知
	/// </summary>
	public class HunterConditionFlag : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// 送受信用データ.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
		private struct Packet
		{
			/// <summary>効果値.</summary>
			public long effectValue;
			/// <summary>オプション値.</summary>
			public long optionValue;
			/// <summary>因子.</summary>
			public short factor;
			/// <summary>影響者のモンスターID.</summary>
			public sbyte affecterId;
			/// <summary>対象のモンスターID.</summary>
			public sbyte targetId;
		}

		private Packet packet = new Packet();

		public HunterConditionFlag() { }


		/// <summary>
		/// 効果値.
		/// </summary>
		public long EffectValue
		{
			get { return packet.effectValue; }
			set { packet.effectValue = value; }
		}

		/// <summary>
		/// オプション値.
		/// </summary>
		public long OptionValue
		{
			get { return packet.optionValue; }
			set { packet.optionValue = value; }
		}

		/// <summary>
		/// 状態異常因子.
		/// </summary>
		public Hunter.ConditionFlagFactor Factor
		{
			get { return (Hunter.ConditionFlagFactor)packet.factor;  }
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
		/// 状態異常耐性への移行の通知を受信
		/// </summary>
		public void Apply(BattleMaster battleMaster)
		{
			var hunter = battleMaster.GetBattler(this.TargetId) as Hunter;
			if (hunter != null && hunter.Status.IsAlive == true)
			{
				var monster = battleMaster.GetBattler(this.AffecterId) as Monster;
				// There is no shield or force check here, unlike in HunterCondition, so every
				// request on a living hunter reaches SetConditionFlag.
				hunter.SetConditionFlag(battleMaster, monster, Factor, this.EffectValue, this.OptionValue);
			}
		}

		/// <summary>
		/// パケット送信
		/// </summary>
		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.HunterConditionFlag, packet, Marshal.SizeOf(packet));
		}

		/// <summary>
		/// パケット受信処理
		/// </summary>
		public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			// A null pointer, or fewer bytes than the 20-byte packet, leaves the old packet in
			// place and IsDirty untouched rather than reading past the received data.
			if (dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(Packet)))
			{
				return;
			}
			// パケットデータのアンパック.
			Packet unpacker = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
			this.packet = unpacker;

			this.IsDirty = true;
		}

		/// <summary>パケットデータをバイト配列化</summary>
		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return ExportPacket((int)BattleMaster.CommandId.HunterConditionFlag, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
