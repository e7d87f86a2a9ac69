/*
 * Notifies that a hunter enters the charged power-attack state. The packet holds only the hunter
 * id and a charge stock value, each one sbyte. Execute runs Apply once per instance. Apply looks
 * the hunter up and calls SetState with OnChargePowerAttack and the stock value, unless the hunter
 * is dead, is not a hunter, or has NoCancelAction set in its action policy. Packet bytes are sent,
 * exported and received raw under the HunterChargePowerAttack id.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// 渾身の一撃発動状態への移行の通知
	/// </summary>
	public class HunterChargePowerAttack : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// 送受信用データ.
		/// </summary>
		private struct Packet
		{
			/// <summary>ID.</summary>
			public sbyte id;
			/// <summary>チャージ・ストック値.</summary>
			public sbyte stockValue;
		}

		private Packet packet = new Packet();

		public HunterChargePowerAttack() { }


		/// <summary>
		/// IBattler.Id.
		/// </summary>
		public int Id
		{
			get { return packet.id; }
			set { packet.id = (sbyte)value; }
		}

		/// <summary>
		/// チャージ・ストック値.
		/// </summary>
		public int StockValue
		{
			get { return packet.stockValue; }
			// The value is narrowed to sbyte, so stock values above 127 wrap to negatives.
			set { packet.stockValue = (sbyte)value; }
		}


		/// <summary>
		/// 渾身の一撃発動状態への移行の通知を受信
		/// </summary>
		public void Apply(BattleMaster battleMaster)
		{
			var hunter = battleMaster.GetBattler(Id) as Hunter;

			// For a hunter in a non-cancellable action, this request has no effect.
			if (hunter != null && hunter.Status.IsAlive == true && ((hunter.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0))
			{
				hunter.SetState(battleMaster, "OnChargePowerAttack", this.StockValue);
			}
		}
		
		/// <summary>
		/// 自身が所有する行動コマンドを実行する
		/// </summary>
		public void Execute(BattleMaster battleMaster)
		{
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
			battleMaster.SendData((int)BattleMaster.CommandId.HunterChargePowerAttack, packet, Marshal.SizeOf(packet));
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
			return ExportPacket((int)BattleMaster.CommandId.HunterChargePowerAttack, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
