/*
 * Carries one hunter's switch into the cannon and finish phase of a simultaneous attack as a
 * fixed-layout Packet. The properties read and write the packet fields. SendPacket and
 * ExportPacketData ship its raw bytes under the HunterCannonSequence command id, and OnReceive
 * overwrites the packet from incoming memory. Execute runs Apply at most once per instance through
 * IsApplied. Apply stores the combo count on the living hunter; then, unless the hunter's action
 * policy forbids cancelling, it moves the hunter to the OnCannonSequence state with the boss
 * attack ids, the NPC flag and the five action values.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// 同時攻撃中の砲撃・フィニッシュ状態への移行通知.
	/// </summary>
	public class HunterCannonSequence : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// 送受信用データ.
		/// </summary>
		private struct Packet
		{
			/// <summary>ボス生態情報のアタックID1.</summary>
			public int biAttackIndex1;
			/// <summary>ボス生態情報のアタックID2.</summary>
			public int biAttackIndex2;
			/// <summary>ID.</summary>
			public sbyte id;
			/// <summary>コンボ数.</summary>
			public sbyte comboCount;
			/// <summary>CPU狩人判定.</summary>
			[MarshalAs(UnmanagedType.I1)]
			public bool isNpc;
			/// <summary>狩人１の行動.</summary>
			public sbyte atk1;
			/// <summary>狩人２の行動.</summary>
			public sbyte atk2;
			/// <summary>狩人３の行動.</summary>
			public sbyte atk3;
			/// <summary>狩人４の行動.</summary>
			public sbyte atk4;
			/// <summary>アイルーの行動.</summary>
			public sbyte atk5;
		}

		/// <summary>
		/// Every property reads and writes this struct. Sending and exporting copy its bytes, and
		/// receiving replaces it whole.
		/// </summary>
		private Packet packet = new Packet();

		public HunterCannonSequence() { }


		/// <summary>
		/// ボス生態情報のアタックID.
		/// </summary>
		public Tuple<int, int> BiAttackIndex
		{
			// Builds a new pair on each read, so changing the returned pair does not change the
			// packet.
			get { return new Tuple<int, int>(packet.biAttackIndex1, packet.biAttackIndex2); }
			set
			{
				packet.biAttackIndex1 = value.Value1;
				packet.biAttackIndex2 = value.Value2;
			}
		}

		/// <summary>
		/// IBattler.Id.
		/// </summary>
		public int Id
		{
			get { return packet.id; }
			// The int is narrowed to sbyte in the default unchecked context, so ids outside
			// -128..127 wrap: 200 becomes -56. The same holds for ComboCount and for Atk1 to Atk5.
			set { packet.id = (sbyte)value; }
		}

		/// <summary>
		/// 攻撃コンボ数.
		/// </summary>
		public int ComboCount
		{
			get { return packet.comboCount; }
			set { packet.comboCount = (sbyte)value; }
		}

		/// <summary>
		/// CPU操作の狩人判定.
		/// </summary>
		public bool IsNpc
		{
			get { return packet.isNpc; }
			set { packet.isNpc = value; }
		}

		/// <summary>
		/// 行動クリティカルのアクション.
		/// 0 = None
		/// 1 = 初手単体チャージ･ショット.
		/// 2 = 初手全体チャージ･ショット.
		/// 3 = 初手全体デス･トリデバイス.
		/// 4 = 初手単体デス･トリデバイス.
		/// </summary>
		public int Atk1
		{
			get { return packet.atk1; }
			set { packet.atk1 = (sbyte)value; }
		}
		public int Atk2
		{
			get { return packet.atk2; }
			set { packet.atk2 = (sbyte)value; }
		}
		public int Atk3
		{
			get { return packet.atk3; }
			set { packet.atk3 = (sbyte)value; }
		}
		public int Atk4
		{
			get { return packet.atk4; }
			set { packet.atk4 = (sbyte)value; }
		}
		public int Atk5
		{
			get { return packet.atk5; }
			set { packet.atk5 = (sbyte)value; }
		}


		/// <summary>
		/// 同時攻撃開始処理
		/// </summary>
		public void Apply(BattleMaster battleMaster)
		{
			var hunter = battleMaster.GetBattler(Id) as Hunter;

			if (hunter != null && hunter.Status.IsAlive == true)
			{
				HunterStatus status = hunter.Status;
				// This is stored before the policy check, so the combo count is kept even when the
				// state change below is skipped.
				status.FirstComboCount = ComboCount;

				// バックトレースの最上段が DispatchCommandQueue() の場合、自身の発信出力とみなすので強制実行.
				System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(false);
				string typeName = string.Empty;
				string methodName = string.Empty;
				// Frame 1 is the method that called Apply. GetType() here returns the frame
				// object's own type, so typeName is "StackFrame" whenever that frame exists, and
				// the caller's method name is what decides the bypass.
				if (trace != null && trace.GetFrame(1) != null)
				{
					if (trace.GetFrame(1).GetType() != null)
					{
						typeName = trace.GetFrame(1).GetType().Name;
						methodName = trace.GetFrame(1).GetMethod().Name;
					}
				}

				// The state change runs when NoCancelAction is clear in the action policy, or when
				// Apply was called straight from DispatchCommandQueue. When Apply is reached
				// through Execute, the caller name is Execute, so only the policy decides.
				if ((status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0 || (typeName == "StackFrame" && methodName == "DispatchCommandQueue"))
				{
					// The order is hunter 1 to 4, then the companion value Atk5, matching the
					// packet fields.
					int[] atkIndexList = { Atk1, Atk2, Atk3, Atk4, Atk5 };
					hunter.SetState(battleMaster, "OnCannonSequence", this.BiAttackIndex, this.IsNpc, atkIndexList);
				}
			}
		}
		
		/// <summary>
		/// 自身が所有する行動コマンドを実行する
		/// </summary>
		public void Execute(BattleMaster battleMaster)
		{
			// IsApplied makes repeated Execute calls on the same instance run Apply only once.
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
			battleMaster.SendData((int)BattleMaster.CommandId.HunterCannonSequence, packet, Marshal.SizeOf(packet));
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
			// ExportPacket receives the command id and the Marshal size of the packet. It calls
			// back with chunkSize, the offset in chunkBuff where the packet bytes go, and the
			// callback pins the array and writes the struct there directly.
			return ExportPacket((int)BattleMaster.CommandId.HunterCannonSequence, chunkBuff, dataSize, Marshal.SizeOf(packet),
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
