/*
 * Turns a hunter toward a counter. Apply records the packet's combo count on the hunter's status.
 * Unless the NoCancelAction policy bit is set, it then enters the "OnCounter" state with the
 * packet's attack index pair. Data arrives through OnReceive, runs at most once through Execute,
 * and leaves under code 2001.
 */
namespace Rpg.Battle.Command
{
	public class HunterCounter : CommandQueue.CommandBase, IBattleCommand
	{

		#region IBattleCommand interfaces
		public Tuple<int, int> BiAttackIndex {
			get { return new Tuple<int, int>(this.packet.biAttackIndex1, this.packet.biAttackIndex2); }
			// Copies Value1 and Value2 into the two packet ints; the getter rebuilds a new pair on
			// each read.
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
			// Written even when the state change is blocked below, so a blocked counter still
			// updates FirstComboCount.
			status.FirstComboCount = ComboCount;

			if ((battler.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) != 0) {
				return;
			}

			battler.SetState(battleMaster, "OnCounter", BiAttackIndex);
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
			battleMaster.SendData(2001, this.packet, System.Runtime.InteropServices.Marshal.SizeOf(this.packet));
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
			return this.ExportPacket(2001, chunkBuff, dataSize, System.Runtime.InteropServices.Marshal.SizeOf(this.packet),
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
		/// Marshalled size is 12 bytes: two ints, two signed bytes and two bytes of tail padding.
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
