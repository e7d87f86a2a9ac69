/*
 * Applies a single timed enchant, chosen by Factor, to one hunter. Apply finds the affecter (any
 * Hunter) and a living target. For the power, defence and ten elemental factors, it rescales
 * EffectValue and LimitValue as percentages of the affecter's matching base stat; any other factor
 * passes both through unchanged. The result is added to the target's Enchant with EffectTime. The
 * packet travels under code 1024 through SendPacket, OnReceive and ExportPacketData.
 */
namespace Rpg.Battle.Command
{
	public class HunterEnchantUp : CommandQueue.CommandBase, IBattleCommand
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

		public Battle.Hunter.EnchantFactor Factor {
			// Carried as a short and cast back to EnchantFactor; a value with no named member
			// still casts and goes through the switch unscaled.
			get { return (Battle.Hunter.EnchantFactor)this.packet.factor;}
			set { this.packet.factor = (short)value;}
		}

		public int AffecterId {
			get { return this.packet.affecterId;}
			// Both ids are signed bytes, wrapping outside -128 to 127.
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
			// Only the target's life is checked; the affecter just supplies stats.
			if (affecter == null) {
				return;
			}

			// 効果対象のハンター
			Hunter target = (battleMaster.GetBattler(TargetId) as Hunter);
			if (target == null || !target.Status.IsAlive) {
				return;
			}

			long value = this.EffectValue;
			// Start from the raw packet values, which Add receives as they are for any factor the
			// switch does not list.
			long limit = this.LimitValue;

			// 係数
			var hunterData = affecter.Status.Profile.hunterData;
			// Each case reads one stat: PowerUp uses power, DefenceUp uses defence, the elemental
			// PowerUp factors use attack values and the ToleranceUp factors use defence values.
			switch (this.Factor) {
				// Example: power 400, EffectValue 25 and LimitValue 60 give value 10000 / 100 =
				// 100 and limit 24000 / 100 = 240.
				case Battle.Hunter.EnchantFactor.PowerUp:			value = (hunterData.power * value) / 100;		limit = (hunterData.power * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.DefenceUp:			value = (hunterData.defence * value) / 100;		limit = (hunterData.defence * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.FirePowerUp:		value = (hunterData.attackFire * value) / 100;	limit = (hunterData.attackFire * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.WaterPowerUp:		value = (hunterData.attackWater * value) / 100;	limit = (hunterData.attackWater * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.WoodPowerUp:		value = (hunterData.attackWood * value) / 100;	limit = (hunterData.attackWood * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.LightPowerUp:		value = (hunterData.attackLight * value) / 100;	limit = (hunterData.attackLight * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.DarkPowerUp:		value = (hunterData.attackDark * value) / 100;	limit = (hunterData.attackDark * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.FireToleranceUp:	value = (hunterData.defenceFire * value) / 100;	limit = (hunterData.defenceFire * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.WaterToleranceUp:	value = (hunterData.defenceWater * value) / 100;limit = (hunterData.defenceWater * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.WoodToleranceUp:	value = (hunterData.defenceWood * value) / 100;	limit = (hunterData.defenceWood * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.LightToleranceUp:	value = (hunterData.defenceLight * value) / 100;limit = (hunterData.defenceLight * limit) / 100; break;
				case Battle.Hunter.EnchantFactor.DarkToleranceUp:	value = (hunterData.defenceDark * value) / 100;	limit = (hunterData.defenceDark * limit) / 100; break;
			}

			// Factor is passed on unchanged, so the target gets the enchant kind the packet named,
			// scaled or not.
			target.Enchant.Add(this.Factor, value, limit, this.EffectTime);
		}

		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData(1024, this.packet, System.Runtime.InteropServices.Marshal.SizeOf(this.packet));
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
			return this.ExportPacket(1024, chunkBuff, dataSize, System.Runtime.InteropServices.Marshal.SizeOf(this.packet),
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
		/// The fields fill exactly 24 bytes, so Pack = 4 adds no padding.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
		struct Packet {
			public long effectValue;
			public long limitValue;
			public float effectTime;
			public short factor;
			public sbyte affecterId;
			public sbyte targetId;
		}
		private Packet packet = new Packet();
		#endregion
	}
}
