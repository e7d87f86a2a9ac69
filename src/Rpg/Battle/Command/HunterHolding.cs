/*
 * Puts a living Hunter into the hold state with a pair of attack indices. The packet carries two
 * int indices, the hunter id and a combo count, and it travels as message 2006. Apply stores the
 * combo count on the status and inspects the call stack. It then calls SetState with OnHolding and
 * the index pair only when the action policy allows cancelling or the caller is
 * DispatchCommandQueue.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterHolding : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// Two ints followed by two sbytes give 10 bytes of fields, padded to 12 by 4-byte
		/// alignment.
		/// </summary>
		struct Packet
		{
			public int biAttackIndex1;
			public int biAttackIndex2;
			public sbyte id;
			public sbyte comboCount;
		}
		
		Packet packet = new Packet ();
		
		/// <summary>
		/// The getter builds a new tuple on every read. Writing copies Value1 and Value2 into the
		/// two packet ints, so later changes to the passed tuple do not reach the packet.
		/// </summary>
		public Tuple<int, int> BiAttackIndex {
			get {
				return new Tuple<int, int>(packet.biAttackIndex1, packet.biAttackIndex2);
			}
			set {
				packet.biAttackIndex1 = value.Value1;
				packet.biAttackIndex2 = value.Value2;
			}
		}
		
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}

		public int ComboCount {
			get { return (int)packet.comboCount; }
			set { packet.comboCount = (sbyte)value; }
		}
		
		public void Apply (BattleMaster battleMaster)
		{
			//バトル側
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {
				HunterStatus		status = hunter.Status;
				status.FirstComboCount = ComboCount;
				
				// Frame 1 is the caller of Apply. Because GetType() names the frame object rather
				// than the calling type, typeName is StackFrame whenever that frame exists, and
				// only methodName tells callers apart.
				System.Diagnostics.StackTrace		sttrace	= new System.Diagnostics.StackTrace (false);
				string		typeName			= string.Empty;
				string		methodName			= string.Empty;
				if(sttrace != null && sttrace.GetFrame(1) != null && sttrace.GetFrame(1).GetType() != null) {
					typeName		= sttrace.GetFrame(1).GetType().Name;
					methodName	= sttrace.GetFrame(1).GetMethod().Name;
				}

				// The NoCancelAction bit blocks the hold unless the caller is
				// DispatchCommandQueue, and the combo count stored above stays in either case.
				if ((status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0
				    || (typeName == "StackFrame" && methodName == "DispatchCommandQueue")) {
					hunter.SetState(battleMaster, "OnHolding", new object[] {BiAttackIndex});
				}
			}
		}
		
		public void Execute (BattleMaster battleMaster)
		{
			if (IsApplied == false) {
				IsApplied = true;
				this.Apply (battleMaster);
			}
		}
		
		public void SendPacket (BattleMaster battleMaster)
		{
			battleMaster.SendData (2006, packet, Marshal.SizeOf (packet));
		}
		
		public void OnReceive (BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			if (dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf (typeof(Packet)))
				return;
			Packet tp = (Packet)Marshal.PtrToStructure (dataPtr, typeof(Packet));
			this.packet = tp;
			this.IsDirty = true;
		}
		
		public unsafe int ExportPacketData (byte[] chunkBuff, int dataSize)
		{
			return ExportPacket (2006, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
