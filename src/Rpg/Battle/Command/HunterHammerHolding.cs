/*
 * Puts a living Hunter into its hold stance with a stock value. The 3-byte packet carries the
 * hunter id, a combo count and the stock value, and it travels as message 2029. Apply records the
 * combo count on the status, then enters OnHolding only if the current action may be cancelled or
 * the call comes from a method named DispatchCommandQueue.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterHammerHolding : CommandQueue.CommandBase, IBattleCommand
	{
		struct Packet
		{
			public sbyte id;
			public sbyte comboCount;
			public sbyte stockValue;
		}
		
		Packet packet = new Packet ();
		
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}

		public int ComboCount {
			get { return (int)packet.comboCount; }
			set { packet.comboCount = (sbyte)value; }
		}

		public int StockValue {
			get { return (int)packet.stockValue; }
			set { packet.stockValue = (sbyte)value; }
		}

		public void Apply (BattleMaster battleMaster)
		{
			//バトル側
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {
				HunterStatus		status = hunter.Status;
				// The combo count is written before the policy check, so it is kept even when the
				// state change below is refused.
				status.FirstComboCount = ComboCount;
				
				// Frame 1 is the method that called Apply. GetType() on that frame returns the
				// frame's own class, so typeName becomes the StackFrame class name whenever the
				// frame exists, and the check below in effect rests on methodName.
				System.Diagnostics.StackTrace		sttrace	= new System.Diagnostics.StackTrace (false);
				string		typeName			= string.Empty;
				string		methodName			= string.Empty;
				if(sttrace != null && sttrace.GetFrame(1) != null && sttrace.GetFrame(1).GetType() != null) {
					typeName		= sttrace.GetFrame(1).GetType().Name;
					methodName	= sttrace.GetFrame(1).GetMethod().Name;
				}

				// A DispatchCommandQueue caller lets the hold through even while the
				// NoCancelAction bit is set, and any other caller is blocked by that bit.
				if ((status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0
				    || (typeName == "StackFrame" && methodName == "DispatchCommandQueue")) {
					hunter.SetState(battleMaster, "OnHolding", new object[] {StockValue});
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
			battleMaster.SendData (2029, packet, Marshal.SizeOf (packet));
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
			return ExportPacket (2029, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
