/*
 * Puts a hunter into the "OnContinuous" state from a command that carries only the hunter's id.
 * OnReceive copies the two-byte packet out of raw memory and marks the command dirty. Execute
 * applies the command at most once. SendPacket and ExportPacketData both write the packet under
 * code 2009.
 */
namespace Rpg.Battle.Command
{
	public class HunterContinuous : CommandQueue.CommandBase, IBattleCommand
	{

		#region IBattleCommand interfaces
		public int Id {
			get { return this.packet.id;}
			// Stored as a signed byte, so an id of 200 wraps to -56.
			set { this.packet.id = (sbyte)value; }
		}

		public void Apply(BattleMaster battleMaster)
		{
			// Nothing happens in three cases: the id is not a Hunter (the as-cast yields null),
			// the hunter is dead, or the hunter's action policy has the NoCancelAction bit set.
			Hunter battler = (battleMaster.GetBattler(Id) as Hunter);
			if (battler == null || !battler.Status.IsAlive) {
				return;
			}

			if ((battler.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) != 0) {
				return;
			}

			battler.SetState(battleMaster, "OnContinuous");
		}

		public void Execute(BattleMaster battleMaster)
		{
			if (this.IsApplied) {
				return;
			}

			this.IsApplied = true;
			this.Apply(battleMaster);
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData(2009, this.packet, System.Runtime.InteropServices.Marshal.SizeOf(this.packet));
		}

		public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			if (dataPtr == System.IntPtr.Zero || dataSize < System.Runtime.InteropServices.Marshal.SizeOf(typeof(Packet))) {
				return;
			}
			Packet p = (Packet)System.Runtime.InteropServices.Marshal.PtrToStructure(dataPtr, typeof(Packet));
			this.packet = p;
			this.IsDirty = true;
		}

		public int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return this.ExportPacket(2009, chunkBuff, dataSize, System.Runtime.InteropServices.Marshal.SizeOf(this.packet),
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
