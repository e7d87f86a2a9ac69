/*
 * Applies a condition to one hunter from a fixed 28-byte packet. The packet holds two long values,
 * a duration in seconds, the factor, the affecter and target ids, and three one-byte flags. With
 * Pack = 4, the fields sit at offsets 0, 8, 16, 20, 22, 23 and 24 to 26, and the size rounds 27 up
 * to 28. Apply either spends the hunter's condition shield or passes the values to SetCondition
 * along with the affecting monster. Packet bytes are sent, exported and received raw under the
 * HunterCondition id.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
	/// <summary>
	/// 状態異常に耐性状態への移行の通知
	/// </summary>
	public class HunterCondition : CommandQueue.CommandBase, IBattleCommand
	{
		/// <summary>
		/// 送受信用データ.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
		private struct Packet
		{
			/// <summary>効果値.</summary>
			public long effectValue;
			/// <summary>オプション値.</summary>
			public long optionValue;
			/// <summary>持続秒数.</summary>
			public float effectTime;
			/// <summary>因子.</summary>
			public short factor;
			/// <summary>影響者のモンスターID.</summary>
			public sbyte affecterId;
			/// <summary>対象のモンスターID.</summary>
			public sbyte targetId;
			/// <summary>状態異常耐性無効化判定.</summary>
			public byte isConditionShield;
			/// <summary>強制発動判定.</summary>
			public byte isForce;
			/// <summary>次から次へと蓄積されるタイプの判定.</summary>
			public byte isGood;
		}

		private Packet packet = new Packet();

		public HunterCondition() { }


		/// <summary>
		/// 効果値.
		/// </summary>
		public long EffectValue
		{
			get { return packet.effectValue; }
			set { packet.effectValue = value; }
		}

		/// <summary>
		/// オプション値.
		/// </summary>
		public long OptionValue
		{
			get { return packet.optionValue; }
			set { packet.optionValue = value; }
		}

		/// <summary>
		/// 持続秒数.
		/// </summary>
		public float EffectTime
		{
			get { return packet.effectTime; }
			set { packet.effectTime = value; }
		}

		/// <summary>
		/// 状態異常因子.
		/// </summary>
		public Hunter.ConditionFactor Factor
		{
			get { return (Hunter.ConditionFactor)packet.factor;  }
			// The factor is stored as a short, and the getter casts it back without checking that
			// it is a defined ConditionFactor.
			set { packet.factor = (short)value; }
		}

		/// <summary>
		/// 影響者のモンスターID.
		/// </summary>
		public int AffecterId
		{
			get { return packet.affecterId; }
			set { packet.affecterId = (sbyte)value; }
		}

		/// <summary>
		/// 対象のモンスターID.
		/// </summary>
		public int TargetId
		{
			get { return packet.targetId; }
			set { packet.targetId = (sbyte)value; }
		}

		/// <summary>
		/// 状態異常耐性無効化判定.
		/// </summary>
		public bool IsConditionShield
		{
			get { return packet.isConditionShield == 0 ? false : true; }
			// The three flags are stored as 0 or 1, and any nonzero byte reads as true.
			set { packet.isConditionShield = value == true ? (byte)1 : (byte)0; }
		}

		/// <summary>
		/// 強制発動判定.
		/// </summary>
		public bool IsForce
		{
			get { return packet.isForce == 0 ? false : true; }
			set { packet.isForce = value == true ? (byte)1 : (byte)0; }
		}

		/// <summary>
		/// 次から次へと蓄積されるタイプの判定.
		/// </summary>
		public bool IsGood
		{
			get { return packet.isGood == 0 ? false : true; }
			set { packet.isGood = value == true ? (byte)1 : (byte)0; }
		}

		/// <summary>
		/// 状態異常耐性への移行の通知を受信
		/// </summary>
		public void Apply(BattleMaster battleMaster)
		{
			var hunter = battleMaster.GetBattler(this.TargetId) as Hunter;
			if (hunter != null && hunter.Status.IsAlive == true)
			{
				// A shield absorbs the condition only when the request is neither forced nor of
				// the IsGood kind. The hunter then takes ApplyConditionShieldDamage with 1, and no
				// condition is set.
				if (IsConditionShield == true && IsForce == false && IsGood == false )
				{
					hunter.ApplyConditionShieldDamage(battleMaster, 1);
					return;
				}

				// If AffecterId does not name a monster, the as-cast yields null, and that null is
				// passed to SetCondition unchanged.
				var monster = battleMaster.GetBattler(this.AffecterId) as Monster;
				hunter.SetCondition(battleMaster, monster, Factor, this.EffectValue, this.OptionValue, this.EffectTime);
			}
		}

		/// <summary>
		/// パケット送信
		/// </summary>
		public void SendPacket(BattleMaster battleMaster)
		{
			battleMaster.SendData((int)BattleMaster.CommandId.HunterCondition, packet, Marshal.SizeOf(packet));
		}

		/// <summary>
		/// パケット受信処理
		/// </summary>
		public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
		{
			// パケットデータのアンパック.
			Packet unpacker = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
			this.packet = unpacker;

			this.IsDirty = true;
		}

		/// <summary>パケットデータをバイト配列化</summary>
		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
		{
			return ExportPacket((int)BattleMaster.CommandId.HunterCondition, chunkBuff, dataSize, Marshal.SizeOf(packet),
				chunkSize =>
				{
					fixed (byte* fixedPointer = &chunkBuff[chunkSize])
					{
						*(Packet*)fixedPointer = packet;
					}
				}
			);
		}
	}
}
