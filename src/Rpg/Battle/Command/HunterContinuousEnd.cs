/*
 * Ends a hunter's continuous action: when executed once, a living Hunter whose action policy lacks
 * NoCancelAction is moved to the "OnContinuousEnd" state. OnReceive fills the two-byte packet and
 * marks the command dirty. SendPacket and ExportPacketData write the packet out under code 2011.
 */
namespace Rpg.Battle.Command
{
	public class HunterContinuousEnd : CommandQueue.CommandBase, IBattleCommand
	{

		#region IBattleCommand interfaces
		public int Id {
			get { return this.packet.id;}
			set { this.packet.id = (sbyte)value; }
		}

		public void Apply(BattleMaster battleMaster)
		{
			Hunter battler = (battleMaster.GetBattler(Id) as Hunter);
			if (battler == null || !battler.Status.IsAlive) {
				return;
			}

			if ((battler.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) != 0) {
				return;
			}

			battler.SetState(battleMaster, "OnContinuousEnd");
		}

		public void Execute(BattleMaster battleMaster)
		{
			// IsApplied is set before Apply runs, so a second Execute on the same command does
			// nothing, even if the first call found no hunter.
			if (this.IsApplied) {
				return;
			}

			this.IsApplied = true;
			this.Apply(battleMaster);
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData(2011, this.packet, System.Runtime.InteropServices.Marshal.SizeOf(this.packet));
		}

		public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			// A null pointer or input shorter than the packet's marshalled size leaves the
			// previous packet and the dirty flag untouched.
			if (dataPtr == System.IntPtr.Zero || dataSize < System.Runtime.InteropServices.Marshal.SizeOf(typeof(Packet))) {
				return;
			}
			Packet p = (Packet)System.Runtime.InteropServices.Marshal.PtrToStructure(dataPtr, typeof(Packet));
			this.packet = p;
			this.IsDirty = true;
		}

		public int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return this.ExportPacket(2011, chunkBuff, dataSize, System.Runtime.InteropServices.Marshal.SizeOf(this.packet),
											(int chunkSize) => {
				unsafe
				{
					fixed (byte* chunkPtr = &chunkBuff[chunkSize])
					{*((Packet*)chunkPtr) = this.packet; }
				}
			});
		}
		#endregion

		#region receive packet
		struct Packet {
			public sbyte id;
			public byte dummy;
		}
		private Packet packet = new Packet();
		#endregion
	}
}
