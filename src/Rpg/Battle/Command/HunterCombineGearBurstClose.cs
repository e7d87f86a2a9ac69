/*
 * Ends a combined gear burst and tells each hunter whether it joined. On the sending side,
 * SetNowJoinList reads the shared BattleContext combine info for a gear type and packs the invoker
 * id, the joiner count and a bit mask of joiner ids into the packet. On Apply, every hunter index
 * is checked against the mask. Joiners get OnInvokeCombineGearBurst and the rest get
 * OnAbortCombineGearBurst. Then the combine info for that gear type is cleared, so the next entry
 * starts empty.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// ギアの共鳴作用：発動終了の通知
	/// </summary>
	public class HunterCombineGearBurstClose : CommandQueue.CommandBase, IBattleCommand
	{
		private struct Packet
		{
			public byte  gearType;
			public sbyte invokerId;
			public sbyte combines;
			public byte  joinerMask;
		}

		private Packet packet = new Packet();


		public HunterCombineGearBurstClose()
		{
		}


		public uint JoinerMask
		{
			get { return packet.joinerMask; }
		}

		public GearType GearType
		{
			get { return (GearType)packet.gearType; }
		}

		public int InvokerId
		{
			get { return packet.invokerId; }
		}

		public int Combines
		{
			get { return packet.combines; }
		}

		public void SetNowJoinList(GearType gearType)
		{
			var combineInfo = BattleContext.Instance.GetCombineInfo(gearType);

			packet.gearType = (byte)gearType;
			packet.invokerId = (sbyte)combineInfo.invokerId;

			int joinerCount = combineInfo.joinerIdList.Count;
			byte mask = 0;

			for (int cnt = 0; cnt < joinerCount; ++cnt)
			{
				// Bit n stands for hunter id n, so joiners {0, 2} give mask 5 and combines 2. The
				// mask is one byte, so ids from 8 up do not fit.
				mask |= (byte)(1 << combineInfo.joinerIdList[cnt]);
			}

			packet.joinerMask = mask;
			packet.combines = (sbyte)joinerCount;
		}

		public void Apply(BattleMaster battleMaster)
		{
			GearType gearType = (GearType)packet.gearType;
			int count = battleMaster.HunterList.Length;
			uint joinerMask = JoinerMask;
			
			for (int i = 0; i < count; ++i)
			{
				var hunter = battleMaster.GetBattler(i) as Hunter;

				if (hunter != null)
				{
					// The loop index i doubles as the battler id, so the mask only matches when
					// hunters hold ids 0 to HunterList.Length-1.
					if ((joinerMask & (1 << i)) != 0)
					{
						// Joiners receive Combines + 1, one more than the joiner count in the
						// packet.
						hunter.SendMessage("OnInvokeCombineGearBurst", battleMaster, hunter, gearType, InvokerId, (Combines + 1), JoinerMask);
					}
					else
					{
						hunter.SendMessage("OnAbortCombineGearBurst", battleMaster, hunter, gearType, InvokerId);
					}
				}
			}

			BattleContext.CombineInfo combineInfo = BattleContext.Instance.GetCombineInfo(gearType);
			// The clear runs after all messages, so the handlers above still see the combine info
			// before it is cleared.
			combineInfo.Clear();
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
			battleMaster.SendData((int)BattleMaster.CommandId.HunterCombineGearBurstClose, packet, Marshal.SizeOf(packet));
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
			return ExportPacket((int)BattleMaster.CommandId.HunterCombineGearBurstClose, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
