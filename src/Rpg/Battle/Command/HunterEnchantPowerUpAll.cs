namespace Rpg.Battle.Command
{
	/// <summary>
	/// Grants one hunter a timed boost to all five elemental attack values, each scaled from
	/// another hunter's base stats. Apply needs the affecter to be a Hunter, alive or not, and the
	/// target to be a living Hunter. For fire, water, wood, light and dark it adds an enchant whose
	/// amount and cap are percentages of the affecter's matching attack stat, all with the same
	/// EffectTime. The packet is exchanged under code 1025 through SendPacket, OnReceive and
	/// ExportPacketData.
	/// </summary>
	public class HunterEnchantPowerUpAll : CommandQueue.CommandBase, IBattleCommand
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
			// AffecterId and TargetId are signed bytes, so ids above 127 wrap negative.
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
			// Only existence is checked for the affecter, so a dead hunter's stats can still power
			// the buff.
			if (affecter == null) {
				return;
			}

			// 効果対象のハンター
			Hunter target = (battleMaster.GetBattler(TargetId) as Hunter);
			if (target == null || !target.Status.IsAlive) {
				return;
			}

			var hunterData = affecter.Status.Profile.hunterData;

			// 攻撃上昇
			long value = (hunterData.attackFire * EffectValue) / 100;
			// EffectValue and LimitValue act as percentages with integer division. Example:
			// attackFire 250 with EffectValue 30 gives 7500 / 100 = 75, and LimitValue 50 gives a
			// cap of 125; any remainder is dropped.
			long limit = (hunterData.attackFire * LimitValue) / 100;
			// Each element goes through its own Add call with the same EffectTime.
			target.Enchant.Add(Battle.Hunter.EnchantFactor.FirePowerUp, value, limit, EffectTime);

			value = (hunterData.attackWater * EffectValue) / 100;
			limit = (hunterData.attackWater * LimitValue) / 100;
			target.Enchant.Add(Battle.Hunter.EnchantFactor.WaterPowerUp, value, limit, EffectTime);

			value = (hunterData.attackWood * EffectValue) / 100;
			limit = (hunterData.attackWood * LimitValue) / 100;
			target.Enchant.Add(Battle.Hunter.EnchantFactor.WoodPowerUp, value, limit, EffectTime);

			value = (hunterData.attackLight * EffectValue) / 100;
			limit = (hunterData.attackLight * LimitValue) / 100;
			target.Enchant.Add(Battle.Hunter.EnchantFactor.LightPowerUp, value, limit, EffectTime);

			value = (hunterData.attackDark * EffectValue) / 100;
			limit = (hunterData.attackDark * LimitValue) / 100;
			target.Enchant.Add(Battle.Hunter.EnchantFactor.DarkPowerUp, value, limit, EffectTime);
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData(1025, this.packet, System.Runtime.InteropServices.Marshal.SizeOf(this.packet));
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
			return this.ExportPacket(1025, chunkBuff, dataSize, System.Runtime.InteropServices.Marshal.SizeOf(this.packet),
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
		/// With Pack = 4 the 22 bytes of fields are padded to 24.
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
