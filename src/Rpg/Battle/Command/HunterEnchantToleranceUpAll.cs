/*
 * Grants one hunter a timed boost to all five elemental tolerances, scaled from another hunter's
 * base defence stats. Apply requires the affecter to be a Hunter and the target to be a living
 * Hunter. For fire, water, wood, light and dark it adds an enchant whose amount and cap are
 * EffectValue and LimitValue percent of the affecter's matching defence value. The packet is
 * exchanged under code 1026.
 */
namespace Rpg.Battle.Command
{
	public class HunterEnchantToleranceUpAll : CommandQueue.CommandBase, IBattleCommand
	{

		#region IBattleCommand interfaces
		public long EffectValue {
			get { return this.packet.effectValue;}
			set { this.packet.effectValue = value;}
		}

		public long LimitValue {
			get { return this.packet.limitValue;}
			set { this.packet.limitValue = value;}
		}

		public float EffectTime {
			get { return this.packet.effectTime;}
			set { this.packet.effectTime = value;}
		}

		public int AffecterId {
			get { return this.packet.affecterId;}
			set { this.packet.affecterId = (sbyte)value;}
		}

		public int TargetId {
			get { return this.packet.targetId;}
			set { this.packet.targetId = (sbyte)value;}
		}

		public void Apply(BattleMaster battleMaster)
		{
			// 効果を与えるハンター
			Hunter affecter = (battleMaster.GetBattler(AffecterId) as Hunter);
			// The affecter's alive state is not checked; only its profile data is read below.
			if (affecter == null) {
				return;
			}

			// 効果対象のハンター
			Hunter target = (battleMaster.GetBattler(TargetId) as Hunter);
			if (target == null || !target.Status.IsAlive) {
				return;
			}

			var hunterData = affecter.Status.Profile.hunterData;

			// 耐性上昇
			long value = (hunterData.defenceFire * EffectValue) / 100;
			// Example: defenceFire 120 with EffectValue 15 gives 1800 / 100 = 18, and LimitValue
			// 40 gives a cap of 4800 / 100 = 48. Integer division drops remainders, so a stat of 5
			// at 15 percent gives 0.
			long limit = (hunterData.defenceFire * LimitValue) / 100;
			// Value, cap and EffectTime go to the target's Enchant, while the stats come from the
			// affecter.
			target.Enchant.Add(Battle.Hunter.EnchantFactor.FireToleranceUp, value, limit, EffectTime);

			value = (hunterData.defenceWater * EffectValue) / 100;
			limit = (hunterData.defenceWater * LimitValue) / 100;
			target.Enchant.Add(Battle.Hunter.EnchantFactor.WaterToleranceUp, value, limit, EffectTime);

			value = (hunterData.defenceWood * EffectValue) / 100;
			limit = (hunterData.defenceWood * LimitValue) / 100;
			target.Enchant.Add(Battle.Hunter.EnchantFactor.WoodToleranceUp, value, limit, EffectTime);

			value = (hunterData.defenceLight * EffectValue) / 100;
			limit = (hunterData.defenceLight * LimitValue) / 100;
			target.Enchant.Add(Battle.Hunter.EnchantFactor.LightToleranceUp, value, limit, EffectTime);

			value = (hunterData.defenceDark * EffectValue) / 100;
			limit = (hunterData.defenceDark * LimitValue) / 100;
			// All five Add calls share EffectTime, and none depends on the result of another.
			target.Enchant.Add(Battle.Hunter.EnchantFactor.DarkToleranceUp, value, limit, EffectTime);
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData(1026, this.packet, System.Runtime.InteropServices.Marshal.SizeOf(this.packet));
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
			return this.ExportPacket(1026, chunkBuff, dataSize, System.Runtime.InteropServices.Marshal.SizeOf(this.packet),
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
		/// Marshalled size is 24 bytes: two longs, a float and two signed bytes, padded to a
		/// multiple of four.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
		struct Packet {
			public long effectValue;
			public long limitValue;
			public float effectTime;
			public sbyte affecterId;
			public sbyte targetId;
		}
		private Packet packet = new Packet();
		#endregion
	}
}
