/*
 * Starts a hunter's continuous action from a command holding the hunter id, a combo count and a
 * pair of attack indices. OnReceive copies the packet from raw memory and marks the command dirty.
 * Execute applies it at most once. SendPacket and ExportPacketData write it under code 2008.
 */
namespace Rpg.Battle.Command
{
	public class HunterContinuousBegin : CommandQueue.CommandBase, IBattleCommand
	{

		#region IBattleCommand interfaces
		/// <summary>
		/// Built fresh from the two packet ints on each read; the setter splits the pair back into
		/// them.
		/// </summary>
		public Tuple<int, int> BiAttackIndex {
			get { return new Tuple<int, int>(this.packet.biAttackIndex1, this.packet.biAttackIndex2); }
			set { this.packet.biAttackIndex1 = value.Value1; this.packet.biAttackIndex2 = value.Value2; }
		}

		public int Id {
			get { return this.packet.id;}
			set { this.packet.id = (sbyte)value; }
		}

		public int ComboCount {
			get { return this.packet.comboCount;}
			set { this.packet.comboCount = (sbyte)value; }
		}

		public void Apply(BattleMaster battleMaster)
		{
			Hunter battler = (battleMaster.GetBattler(Id) as Hunter);
			if (battler == null || !battler.Status.IsAlive) {
				return;
			}

			HunterStatus status = battler.Status;
			// The combo count is stored before the NoCancelAction check, so it is recorded even
			// when the state change below is refused.
			status.FirstComboCount = ComboCount;

			if ((battler.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) != 0) {
				return;
			}

			battler.SetState(battleMaster, "OnContinuousBegin", BiAttackIndex);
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
			battleMaster.SendData(2008, this.packet, System.Runtime.InteropServices.Marshal.SizeOf(this.packet));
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
			return this.ExportPacket(2008, chunkBuff, dataSize, System.Runtime.InteropServices.Marshal.SizeOf(this.packet),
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
		/// <summary>
		/// Two ints and two signed bytes make 10 bytes; four-byte alignment pads the marshalled
		/// size to 12, and OnReceive requires at least that many bytes.
		/// </summary>
		struct Packet {
			public int biAttackIndex1;
			public int biAttackIndex2;
			public sbyte id;
			public sbyte comboCount;
		}
		private Packet packet = new Packet();
		#endregion
	}
}
