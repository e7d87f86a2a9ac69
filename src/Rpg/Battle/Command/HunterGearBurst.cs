/*
 * Starts a gear burst on a living Hunter in one of several forms. The 4-byte packet carries the
 * hunter id, the invoker id, the gear type and how the burst was invoked, and it travels as
 * message 2002. Apply maps the invoke kind to a state change through SetState. For the Join kind
 * the result depends on shared combine information held by BattleContext.Instance, so the outcome
 * hinges on what that context holds when the command runs.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
	public class HunterGearBurst : CommandQueue.CommandBase, IBattleCommand
	{
		struct Packet
		{
			public sbyte id;
			public sbyte invokerId;
			/// <summary>
			/// Enum values are narrowed to byte, so only members in 0..255 round-trip unchanged.
			/// </summary>
			public byte gearType;
			public byte invoke;
		}
		
		Packet packet = new Packet ();
		
		public int Id {
			get { return (int)packet.id; }
			set { packet.id = (sbyte)value; }
		}

		public int InvokerId {
			get { return (int)packet.invokerId; }
			set { packet.invokerId = (sbyte)value; }
		}
		
		public GearType GearType {
			get { return (GearType)packet.gearType; }
			set { packet.gearType = (byte)value; }
		}

		public GearBurstInvokeType Invoke {
			get { return (GearBurstInvokeType)packet.invoke; }
			set { packet.invoke = (byte)value; }
		}
		
		public void Apply (BattleMaster battleMaster)
		{
			//バトル側
			Hunter hunter = battleMaster.GetBattler (Id) as Hunter;
			if (hunter != null && hunter.Status.IsAlive) {
				// Any Invoke value other than the four listed leaves the hunter's state untouched.
				switch (Invoke) {
				case GearBurstInvokeType.Miss:
					hunter.SetState(battleMaster, "OnMissGearBurst", new object[] { GearType});
					break;
				case GearBurstInvokeType.Normal:
					hunter.SetState(battleMaster, "OnGearBurst", new object[] { GearType});
					break;
				case GearBurstInvokeType.Combine:
					hunter.SetState(battleMaster, "OnCombineGearBurst", new object[] { GearType});
					break;
				case GearBurstInvokeType.Join:
					// A joining hunter plays the combined burst only when the combine record for
					// this gear type names the same invoker as the packet. For example, with
					// record invoker 2, a packet InvokerId of 2 gives OnCombineGearBurst, while a
					// packet InvokerId of 3 sends the hunter to OnIdle.
					var infoIcon	= BattleContext.Instance.GetCombineInfo(GearType);	//コンバイン情報
					if(infoIcon.invokerId == InvokerId)
						hunter.SetState(battleMaster, "OnCombineGearBurst", new object[] { GearType});
					else
					{
						hunter.SetState(battleMaster, "OnIdle", new object[]{});
					}
					break;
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
			battleMaster.SendData (2002, packet, Marshal.SizeOf (packet));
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
			return ExportPacket (2002, chunkBuff, dataSize, Marshal.SizeOf (packet), delegate(int chunkSize) {
				fixed (byte* dst = &chunkBuff [chunkSize]) {
					*(Packet*)dst = packet;
				}
			});
		}
	}
}
