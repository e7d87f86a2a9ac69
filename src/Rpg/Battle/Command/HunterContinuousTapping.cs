/*
 * Forwards a hunter's tap count during a continuous action. Unlike the other continuous commands
 * it does not change state. Apply sends an "OnContinuousTapping" message to the hunter with the
 * hit count, after the same alive and NoCancelAction checks. The packet moves under code 2010.
 */
namespace Rpg.Battle.Command
{
	public class HunterContinuousTapping : CommandQueue.CommandBase, IBattleCommand
	{

		#region IBattleCommand interfaces
		public int Id {
			get { return this.packet.id;}
			set { this.packet.id = (sbyte)value; }
		}

		/// <summary>
		/// Held as a signed byte, so counts above 127 wrap negative.
		/// </summary>
		public int HitNum {
			get { return this.packet.hitNum;}
			set { this.packet.hitNum = (sbyte)value; }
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

			// The hunter is passed both as the receiver and as an argument, together with the hit
			// count read back from the packet.
			battler.SendMessage("OnContinuousTapping", battleMaster, battler, this.HitNum);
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
			battleMaster.SendData(2010, this.packet, System.Runtime.InteropServices.Marshal.SizeOf(this.packet));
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
			return this.ExportPacket(2010, chunkBuff, dataSize, System.Runtime.InteropServices.Marshal.SizeOf(this.packet),
											(int chunkSize) => {
				unsafe
				{
					// fixed pins chunkBuff while the packet is written by pointer at offset
					// chunkSize, the position ExportPacket hands to the callback.
					fixed (byte* chunkPtr = &chunkBuff[chunkSize])
					{*((Packet*)chunkPtr) = this.packet; }
				}
			});
		}
		#endregion

		#region receive packet
		struct Packet {
			public sbyte id;
			public sbyte hitNum;
		}
		private Packet packet = new Packet();
		#endregion
	}
}
