/*
 * Describes one unit action as a kind plus an untyped payload and, in multiplayer sessions only,
 * turns it into the matching network packet. SendData picks a sender by kind, and the
 * attack-carrying kinds (Attack, Release, Counter, Holding) all build their attack data through
 * toAttackPacket_, which copies the unit id, the attack number and at most four target ids. None
 * is one shared instance with default fields.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgActivity情報
	/// </summary>
	public partial class RpgActivityInfo
	{
		#region Properties
		
		public RpgActivityType	type;				// アクティビティ種別
		/// <summary>
		/// The payload's runtime type must match the kind: RpgUnitStateAttackParam for Attack and
		/// Release, RpgUnitStateCounterParam for Counter, and RpgUnitStateHoldingParam for Holding.
		/// The senders cast it directly, so a mismatched payload throws InvalidCastException when
		/// sent.
		/// </summary>
		public object			param;				// アクティビティパラメータ

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RpgActivityInfo ( )
		{
		}

		/// <summary>
		/// Callers assign this shared instance instead of null, so reading type on a cleared slot
		/// never dereferences null.
		/// </summary>
		public static readonly RpgActivityInfo None = new RpgActivityInfo( );

		public void SendData ( int unitId )
		{
			// Outside multiplayer nothing is sent.
			if ( !RpgParamManager.isMulti )
			{
				return;
			}

			// Kinds without a case, such as None, send nothing.
			switch ( type )
			{
			case RpgActivityType.Attack:	sendActivityAttack_( unitId );	break;
			case RpgActivityType.Guard:		sendActivityGuard_( unitId );	break;
			case RpgActivityType.UnGuard:	sendActivityUnGuard_( unitId );	break;
			case RpgActivityType.Dodge:		sendActivityDodge_( unitId );	break;
			case RpgActivityType.GearBurst:	sendActivityGearBurst_( unitId );	break;
			case RpgActivityType.Counter:	sendActivityCounter_( unitId );	break;
			case RpgActivityType.Holding:	sendActivityHolding_( unitId );	break;
			// Release goes out as a plain attack packet, so receivers see it as an Attack.
			case RpgActivityType.Release:	sendActivityAttack_( unitId );	break;
			}
		}

		#endregion

		#region Private Methods
		
		/// <summary>
		/// 攻撃
		/// </summary>
		private void sendActivityAttack_ ( int unitId )
		{
			RpgSpPacketTransfer<RpgSpPacketActivityAttack>.SendData( toAttackPacket_( (RpgUnitStateAttackParam)param, unitId ) );
		}

		/// <summary>
		/// カウンター
		/// </summary>
		private void sendActivityCounter_ ( int unitId )
		{
			var counter = (RpgUnitStateCounterParam)param;
			var send = new RpgSpPacketActivityCounter( );
			send.attackParam = toAttackPacket_( counter.attackParam, unitId );
			send.spAttackTime = counter.spAttackTime;
			RpgSpPacketTransfer<RpgSpPacketActivityCounter>.SendData( send );
		}

		/// <summary>
		/// ホールド
		/// </summary>
		private void sendActivityHolding_ ( int unitId )
		{
			var holding = (RpgUnitStateHoldingParam)param;
			var send = new RpgSpPacketActivityHolding( );
			send.attackParam = toAttackPacket_( holding.attackParam, unitId );
			send.spAttackTime = holding.spAttackTime;
			RpgSpPacketTransfer<RpgSpPacketActivityHolding>.SendData( send );
		}

		/// <summary>
		/// Up to four targets fit in the packet.
		/// </summary>
		private static unsafe RpgSpPacketActivityAttack toAttackPacket_ ( RpgUnitStateAttackParam attack, int unitId )
		{
			var send = new RpgSpPacketActivityAttack( );
			send.unitId = unitId;
			send.attackNo = attack.attackNo;
			// The packet holds at most four targets. With five target ids, numTargetUnit is 4 and
			// the fifth is dropped. An empty array gives 0 and copies nothing.
			send.numTargetUnit = Mathf.Min( attack.targetUnitIds.Length, 4 );
			for ( int i = 0; i < send.numTargetUnit; ++i )
			{
				send.targetUnitIds[i] = attack.targetUnitIds[i];
			}
			return send;
		}

		/// <summary>
		/// 防御
		/// </summary>
		private void sendActivityGuard_ ( int unitId )
		{
			var send = new RpgSpPacketActivityGuard( );
			send.unitId = unitId;
			RpgSpPacketTransfer<RpgSpPacketActivityGuard>.SendData( send );
		}

		/// <summary>
		/// 非防御
		/// </summary>
		private void sendActivityUnGuard_ ( int unitId )
		{
			var send = new RpgSpPacketActivityUnGuard( );
			send.unitId = unitId;
			RpgSpPacketTransfer<RpgSpPacketActivityUnGuard>.SendData( send );
		}

		/// <summary>
		/// 回避
		/// </summary>
		private void sendActivityDodge_ ( int unitId )
		{
			var send = new RpgSpPacketActivityDodge( );
			send.unitId = unitId;
			RpgSpPacketTransfer<RpgSpPacketActivityDodge>.SendData( send );
		}

		/// <summary>
		/// GearBurst
		/// </summary>
		private void sendActivityGearBurst_ ( int unitId )
		{
			var send = new RpgSpPacketActivityGearBurst( );
			send.unitId = unitId;
			RpgSpPacketTransfer<RpgSpPacketActivityGearBurst>.SendData( send );
		}

		#endregion
	}
}
