/*
 * Registers the invoker of a combined gear burst. The two-byte packet names a gear type and an
 * invoker id, and Apply writes that id into the shared BattleContext combine info for the gear
 * type. HunterCombineGearBurstClose reads that invoker id when it packs its own packet, and clears
 * the combine info when it is applied. Execute runs Apply once per instance through IsApplied.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// ギアの共鳴作用の発動エントリーの通知
	/// </summary>
	public class HunterCombineGearBurstEntry : CommandQueue.CommandBase, IBattleCommand
	{
		private struct Packet
		{
			public byte gearType;
			public sbyte invokerId;
		}

		private Packet packet = new Packet();


		public HunterCombineGearBurstEntry()
		{
		}


		public GearType GearType
		{
			get { return (GearType)packet.gearType; }
			// The gear type is stored as one byte, so only values 0 to 255 round-trip.
			set { packet.gearType = (byte)value; }
		}

		public int InvokerId
		{
			get { return packet.invokerId; }
			set { packet.invokerId = (sbyte)value; }
		}

		public void Apply(BattleMaster battleMaster)
		{
			GearType gearType = (GearType)packet.gearType;
			var combineInfo = BattleContext.Instance.GetCombineInfo(gearType);
			// This overwrites any invoker already recorded for this gear type and does not check
			// battler state.
			combineInfo.invokerId = InvokerId;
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
			battleMaster.SendData((int)BattleMaster.CommandId.HunterCombineGearBurstEntry, packet, Marshal.SizeOf(packet));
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
			return ExportPacket((int)BattleMaster.CommandId.HunterCombineGearBurstEntry, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
