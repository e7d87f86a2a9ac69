/*
 * Carries the outcome of a cannon sequence for one hunter as a small Packet of id, response code
 * and value, sent and exported under the HunterCannonSequenceResult id. After OnReceive fills the
 * packet, Execute runs Apply once. Apply forwards the code and value to the hunter as an
 * OnCannonSequenceResult message, but only while that hunter is alive and still in the
 * OnCannonSequence state that HunterCannonSequence sets.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// 同時攻撃中の砲撃・フィニッシュ状態への移行結果.
	/// </summary>
	public class HunterCannonSequenceResult : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// 送受信用データ.
		/// </summary>
		private struct Packet
		{
			/// <summary>ID.</summary>
			public sbyte id;
			/// <summary>レスポンスコード.</summary>
			public sbyte resCode;
			/// <summary>レスポンス値.</summary>
			public short resValue;
		}

		private Packet packet = new Packet();

		public HunterCannonSequenceResult() { }


		/// <summary>
		/// IBattler.Id.
		/// </summary>
		public int Id
		{
			get { return packet.id; }
			set { packet.id = (sbyte)value; }
		}

		/// <summary>
		/// 応答コード.
		/// 0:Success
		/// 1:Fatal
		/// </summary>
		public int ResCode
		{
			get { return packet.resCode; }
			set { packet.resCode = (sbyte)value; }
		}

		/// <summary>
		/// 仰角. 
		/// </summary>
		public int ResValue
		{
			get { return packet.resValue; }
			// The value is narrowed to short without checking, so values outside -32768..32767
			// wrap.
			set { packet.resValue = (short)value; }
		}


		/// <summary>
		/// 砲撃レスポンス受信処理
		/// </summary>
		public void Apply(BattleMaster battleMaster)
		{
			var hunter = battleMaster.GetBattler(Id) as Hunter;

			// The result is dropped if it arrives after the hunter has left OnCannonSequence, or
			// if the battler is dead or is not a hunter.
			if (hunter != null && hunter.Status.IsAlive == true && string.Equals(hunter.NowState, "OnCannonSequence"))
			{
				hunter.SendMessage("OnCannonSequenceResult", battleMaster, hunter, this.ResCode, this.ResValue);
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
			battleMaster.SendData((int)BattleMaster.CommandId.HunterCannonSequenceResult, packet, Marshal.SizeOf(packet));
		}

		/// <summary>
		/// パケット受信処理
		/// </summary>
		public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			// パケットデータのアンパック.
			Packet unpacker = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
			// The whole struct is replaced, so no field keeps a value that was set locally before
			// the receive.
			this.packet = unpacker;

			this.IsDirty = true;
		}

		/// <summary>パケットデータをバイト配列化</summary>
		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return ExportPacket((int)BattleMaster.CommandId.HunterCannonSequenceResult, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
