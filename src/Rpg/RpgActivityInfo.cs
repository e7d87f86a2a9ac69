using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgActivity情報
	/// </summary>
	public partial class RpgActivityInfo
	{
		#region Properties
		
		/// <summary>
		/// param holds whatever the matching state expects, such as an attack, counter or holding
		/// parameter, or null.
		/// </summary>
		public RpgActivityType	type;				// アクティビティ種別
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
		/// Shared empty entry used as "nothing pending". It must never be changed, since every
		/// holder sees the same instance.
		/// </summary>
		public static readonly RpgActivityInfo None = new RpgActivityInfo( );

		/// <summary>
		/// Sends nothing outside multiplayer. Counter and Holding go to their own senders; Release
		/// is sent as a plain attack packet, since it turns into the Attack state.
		/// </summary>
		public void SendData ( int unitId )
		{
			if ( !RpgParamManager.isMulti )
			{
				return;
			}

			switch ( type )
			{
			case RpgActivityType.Attack:	sendActivityAttack_( unitId );	break;
			case RpgActivityType.Guard:		sendActivityGuard_( unitId );	break;
			case RpgActivityType.UnGuard:	sendActivityUnGuard_( unitId );	break;
			case RpgActivityType.Dodge:		sendActivityDodge_( unitId );	break;
			case RpgActivityType.GearBurst:	sendActivityGearBurst_( unitId );	break;
			case RpgActivityType.Counter:	sendActivityCounter_( unitId );	break;
			case RpgActivityType.Holding:	sendActivityHolding_( unitId );	break;
			case RpgActivityType.Release:	sendActivityAttack_( unitId );	break;
			}
		}

		#endregion

		#region Private Methods
		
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
