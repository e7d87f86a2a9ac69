/*
 * Clears status buffs on one hunter. The short factor field doubles as a selector: -1 clears every
 * up buff, -2 clears every down buff, and any other value is cast to Hunter.BuffStatusFactor and
 * cleared alone. Apply acts only on a living hunter found by TargetId. AffecterId travels in the
 * packet, but Apply does not read it. Packet bytes are sent, exported and received raw under the
 * HunterClearBuffStatus id.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// ステータスバフ状態の解除の通知
	/// </summary>
	public class HunterClearBuffStatus : CommandQueue.CommandBase, IBattleCommand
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

		public HunterClearBuffStatus() { }


		/// <summary>
		/// 状態因子.
		/// </summary>
		public Hunter.BuffStatusFactor Factor
		{
			get { return (Hunter.BuffStatusFactor)packet.factor;  }
			set { packet.factor = (short)value; }
		}

		/// <summary>
		/// 全アッパー解除判定.
		/// </summary>
		public bool IsAllUpFactor
		{
			get { return packet.factor == -1; }
			// Setting false leaves the factor unchanged. IsAllUpFactor, IsAllDownFactor and Factor
			// share one field, so whichever setter runs last decides the request.
			set { if (value == true) { packet.factor = -1; } }
		}

		/// <summary>
		/// 全ダウナー解除判定.
		/// </summary>
		public bool IsAllDownFactor
		{
			get { return packet.factor == -2; }
			set { if (value == true) { packet.factor = -2; } }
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
		/// ステータスバフ状態の解除の通知を受信
		/// </summary>
		public void Apply(BattleMaster battleMaster)
		{
			var target = battleMaster.GetBattler(TargetId) as Hunter;
			if (target != null && target.Status.IsAlive == true)
			{
				// The checks run in this order. The field holds one value at a time, so only one
				// branch can match.
				if (IsAllUpFactor == true)
				{
					target.BuffStatus.ClearUp();
				}
				else if (IsAllDownFactor == true)
				{
					target.BuffStatus.ClearDown();
				}
				else
				{
					target.BuffStatus.Clear(this.Factor);
				}
			}
		}

		/// <summary>
		/// パケット送信
		/// </summary>
		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.HunterClearBuffStatus, packet, Marshal.SizeOf(packet));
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
			return ExportPacket((int)BattleMaster.CommandId.HunterClearBuffStatus, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
