/*
 * Holds the judged outcome of one attack on one target and converts it to and from
 * RpgSpPacketAttackResult. RpgAttackJudge fills it and sends the ToPacket output, and
 * RpgAttackApply consumes it.
 */
using UnityEngine;

namespace Rpg
{
	public class RpgAttackResult
	{
		public int attackUnitId;
		public int targetUnitId;
		public RpgUnitRegion targetUnitRegion;
		public int damage;
		public bool isDead;
		public bool isArmor;
		public bool isGuard;
		public bool isJustGuard;
		public bool isMaxCombo;
		public bool isCounter;
		public int counterAttackNo;

		/// <summary>
		/// Each bool becomes byte 1 or 0 and the region enum becomes its int value.
		/// </summary>
		public RpgSpPacketAttackResult ToPacket()
		{
			return new RpgSpPacketAttackResult {
				attackUnitId = this.attackUnitId,
				targetUnitId = this.targetUnitId,
				targetUnitRegion = (int)this.targetUnitRegion,
				damage = this.damage,
				isDead = this.isDead ? (byte)1 : (byte)0,
				isArmor = this.isArmor ? (byte)1 : (byte)0,
				isGuard = this.isGuard ? (byte)1 : (byte)0,
				isJustGuard = this.isJustGuard ? (byte)1 : (byte)0,
				isMaxCombo = this.isMaxCombo ? (byte)1 : (byte)0,
				isCounter = this.isCounter ? (byte)1 : (byte)0,
				counterAttackNo = this.counterAttackNo
			};
		}

		/// <summary>
		/// Any nonzero byte reads back as true, and the region int is cast back to the enum.
		/// </summary>
		public static RpgAttackResult Create( RpgSpPacketAttackResult packet )
		{
			return new RpgAttackResult {
				attackUnitId = packet.attackUnitId,
				targetUnitId = packet.targetUnitId,
				targetUnitRegion = (RpgUnitRegion)packet.targetUnitRegion,
				damage = packet.damage,
				isDead = !( packet.isDead == 0 ),
				isArmor = !( packet.isArmor == 0 ),
				isGuard = !( packet.isGuard == 0 ),
				isJustGuard = !( packet.isJustGuard == 0 ),
				isMaxCombo = !( packet.isMaxCombo == 0 ),
				isCounter = !( packet.isCounter == 0 ),
				counterAttackNo = packet.counterAttackNo
			};
		}
	}
}
