/*
 * Wires every game packet type to the network transport. RegistPacket creates one transfer per
 * type with its ID, decoder and multicast mode, RegistCallback then attaches the static handlers,
 * and the Un- methods undo each step. Order matters: RpgSpPacketTransfer rejects callback changes
 * for a type that is not registered, so RegistPacket must run before RegistCallback, and
 * UnRegistCallback before UnRegistPacket. Received activity packets go to the owning unit's
 * network activity by unit ID, attack results are queued on the unit manager, and weapon selection
 * goes to the weapon-select sequence.
 */
using UnityEngine;
using SphingoForUnity;

namespace Rpg
{
	public class RpgSpPacketRegisiter
	{
		/// <summary>
		/// Every type is sent in OTHERS multicast mode. Calling this a second time hits the
		/// already-registered check in RpgSpPacketTransfer, which calls SphingoDebug.Break and
		/// keeps the first transfer for each type.
		/// </summary>
		public static void RegistPacket()
		{
			//	アクティビティ
			RpgSpPacketTransfer<RpgSpPacketGameBegin>	.RegistPacket( RpgSpPacketId.GameBegin		, RpgSpPacketGameBegin		.ToPacket , SPE_MULTICAST_MODE.OTHERS );
			RpgSpPacketTransfer<RpgSpPacketActivityAttack>	.RegistPacket( RpgSpPacketId.ActivityAttack	, RpgSpPacketActivityAttack	.ToPacket , SPE_MULTICAST_MODE.OTHERS );
			RpgSpPacketTransfer<RpgSpPacketActivityGuard>	.RegistPacket( RpgSpPacketId.ActivityGuard	, RpgSpPacketActivityGuard	.ToPacket , SPE_MULTICAST_MODE.OTHERS );
			RpgSpPacketTransfer<RpgSpPacketActivityUnGuard>	.RegistPacket( RpgSpPacketId.ActivityUnGuard, RpgSpPacketActivityUnGuard	.ToPacket , SPE_MULTICAST_MODE.OTHERS );
			RpgSpPacketTransfer<RpgSpPacketActivityDodge>	.RegistPacket( RpgSpPacketId.ActivityDodge	, RpgSpPacketActivityDodge	.ToPacket , SPE_MULTICAST_MODE.OTHERS );
			RpgSpPacketTransfer<RpgSpPacketActivityGearBurst>	.RegistPacket( RpgSpPacketId.ActivityGearBurst	, RpgSpPacketActivityGearBurst	.ToPacket , SPE_MULTICAST_MODE.OTHERS );
			RpgSpPacketTransfer<RpgSpPacketActivityCounter>	.RegistPacket( RpgSpPacketId.ActivityCounter	, RpgSpPacketActivityCounter	.ToPacket , SPE_MULTICAST_MODE.OTHERS );
			RpgSpPacketTransfer<RpgSpPacketActivityHolding>	.RegistPacket( RpgSpPacketId.ActivityHolding	, RpgSpPacketActivityHolding	.ToPacket , SPE_MULTICAST_MODE.OTHERS );
			RpgSpPacketTransfer<RpgSpPacketAttackResult>	.RegistPacket( RpgSpPacketId.AttackResult	, RpgSpPacketAttackResult	.ToPacket , SPE_MULTICAST_MODE.OTHERS );
			//	その他
			RpgSpPacketTransfer<RpgSpPacketSelectWeapon>	.RegistPacket( RpgSpPacketId.SelectWeapon	, RpgSpPacketSelectWeapon	.ToPacket , SPE_MULTICAST_MODE.OTHERS );
		}

		/// <summary>
		/// Destroys each transfer, which removes its packet ID from RpgSpPacketTable so incoming
		/// packets of that ID are no longer dispatched. Calling it when nothing is registered
		/// triggers SphingoDebug.Break once per type.
		/// </summary>
		public static void UnRegistPacket()
		{
			//	アクティビティ
			RpgSpPacketTransfer<RpgSpPacketGameBegin>		.UnRegistPacket();
			RpgSpPacketTransfer<RpgSpPacketActivityAttack>	.UnRegistPacket();
			RpgSpPacketTransfer<RpgSpPacketActivityGuard>	.UnRegistPacket();
			RpgSpPacketTransfer<RpgSpPacketActivityUnGuard>	.UnRegistPacket();
			RpgSpPacketTransfer<RpgSpPacketActivityDodge>	.UnRegistPacket();
			RpgSpPacketTransfer<RpgSpPacketActivityGearBurst>	.UnRegistPacket();
			RpgSpPacketTransfer<RpgSpPacketActivityCounter>	.UnRegistPacket();
			RpgSpPacketTransfer<RpgSpPacketActivityHolding>	.UnRegistPacket();
			RpgSpPacketTransfer<RpgSpPacketAttackResult>	.UnRegistPacket();
			//	その他
			RpgSpPacketTransfer<RpgSpPacketSelectWeapon>	.UnRegistPacket();
		}

		/// <summary>
		/// Handlers are added with +=, so calling this twice without UnRegistCallback runs every
		/// handler twice per packet. GameBegin gets no handler here: its packets are still decoded
		/// and logged by the transfer core but reach nothing in this class.
		/// </summary>
		public static void RegistCallback()
		{
			//	アクティビティ
			RpgSpPacketTransfer<RpgSpPacketActivityAttack>	.AddReceiveCallback( receiveActivityAttack_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityGuard>	.AddReceiveCallback( receiveActivityGuard_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityUnGuard>	.AddReceiveCallback( receiveActivityUnGuard_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityDodge>	.AddReceiveCallback( receiveActivityDodge_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityGearBurst>	.AddReceiveCallback( receiveActivityGearBurst_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityCounter>	.AddReceiveCallback( receiveActivityCounter_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityHolding>	.AddReceiveCallback( receiveActivityHolding_ ) ;
			RpgSpPacketTransfer<RpgSpPacketAttackResult>	.AddReceiveCallback( receiveAttackResult_ ) ;
			//	その他
			RpgSpPacketTransfer<RpgSpPacketSelectWeapon>	.AddReceiveCallback( receiveSelectWeapon_ ) ;
		}

		/// <summary>
		/// Passes the same static method groups as RegistCallback; delegate removal matches by
		/// method, so each call unsubscribes the earlier addition.
		/// </summary>
		public static void UnRegistCallback()
		{
			//	アクティビティ
			RpgSpPacketTransfer<RpgSpPacketActivityAttack>	.RemoveReceiveCallback( receiveActivityAttack_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityGuard>	.RemoveReceiveCallback( receiveActivityGuard_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityUnGuard>	.RemoveReceiveCallback( receiveActivityUnGuard_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityDodge>	.RemoveReceiveCallback( receiveActivityDodge_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityGearBurst>	.RemoveReceiveCallback( receiveActivityGearBurst_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityCounter>	.RemoveReceiveCallback( receiveActivityCounter_ ) ;
			RpgSpPacketTransfer<RpgSpPacketActivityHolding>	.RemoveReceiveCallback( receiveActivityHolding_ ) ;
			RpgSpPacketTransfer<RpgSpPacketAttackResult>	.RemoveReceiveCallback( receiveAttackResult_ ) ;
			//	その他
			RpgSpPacketTransfer<RpgSpPacketSelectWeapon>	.RemoveReceiveCallback( receiveSelectWeapon_ ) ;
		}

		//------------------------------------------------------------
		//	アクティビティ
		//------------------------------------------------------------
		private static void	receiveActivityAttack_( uint userSpid, RpgSpPacketActivityAttack p )
		{
			// A packet whose unit ID is not found by RpgUnitManager is dropped without notice.
			// None of these handlers use userSpid; the unit ID inside the packet alone picks the
			// target.
			RpgUnit	unit = RpgUnitManager.GetUnit( p.unitId ) ;
			if ( unit != null )
			{
				unit.activity.net.ReceiveActivityAttack( p ) ;
			}
		}

		private static void	receiveActivityGuard_( uint userSpid, RpgSpPacketActivityGuard p )
		{
			RpgUnit	unit = RpgUnitManager.GetUnit( p.unitId ) ;
			if ( unit != null )
			{
				unit.activity.net.ReceiveActivityGuard( p ) ;
			}
		}

		private static void	receiveActivityUnGuard_( uint userSpid, RpgSpPacketActivityUnGuard p )
		{
			RpgUnit	unit = RpgUnitManager.GetUnit( p.unitId ) ;
			if ( unit != null )
			{
				unit.activity.net.ReceiveActivityUnGuard( p ) ;
			}
		}

		private static void	receiveActivityDodge_( uint userSpid, RpgSpPacketActivityDodge p )
		{
			RpgUnit	unit = RpgUnitManager.GetUnit( p.unitId ) ;
			if ( unit != null )
			{
				unit.activity.net.ReceiveActivityDodge( p ) ;
			}
		}

		private static void	receiveActivityGearBurst_( uint userSpid, RpgSpPacketActivityGearBurst p )
		{
			RpgUnit	unit = RpgUnitManager.GetUnit( p.unitId ) ;
			if ( unit != null )
			{
				unit.activity.net.ReceiveActivityGearBurst( p ) ;
			}
		}

		private static void	receiveActivityCounter_( uint userSpid, RpgSpPacketActivityCounter p )
		{
			// Counter and holding packets have no top-level unit ID, so the lookup reads it from
			// the embedded attack parameters.
			RpgUnit	unit = RpgUnitManager.GetUnit( p.attackParam.unitId ) ;
			if ( unit != null )
			{
				unit.activity.net.ReceiveActivityCounter( p ) ;
			}
		}

		private static void	receiveActivityHolding_( uint userSpid, RpgSpPacketActivityHolding p )
		{
			// Same lookup as the counter handler: the unit ID comes from attackParam, and an
			// unknown unit means the packet is ignored.
			RpgUnit	unit = RpgUnitManager.GetUnit( p.attackParam.unitId ) ;
			if ( unit != null )
			{
				unit.activity.net.ReceiveActivityHolding( p ) ;
			}
		}

		/// <summary>
		/// Unlike the activity handlers, this does no unit lookup. Every result is converted by
		/// RpgAttackResult.Create and appended to RpgUnitManager.attackResults, even when the
		/// target unit is unknown here.
		/// </summary>
		private static void receiveAttackResult_( uint userSpid, RpgSpPacketAttackResult p )
		{
			//	攻撃結果を積む
			RpgUnitManager.attackResults.Add( RpgAttackResult.Create( p ) ) ;
		}


		//------------------------------------------------------------
		//	その他
		//------------------------------------------------------------
		private static void receiveSelectWeapon_( uint userSpid, RpgSpPacketSelectWeapon p )
		{
			// Forwards the packet unchanged and discards the sender ID.
			RpgSeqSelectWeapon.ReceiveSelectWeapon( p ) ;
		}

	}
}
