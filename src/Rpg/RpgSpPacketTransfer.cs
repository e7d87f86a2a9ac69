/*
 * A static front for one RpgSpPacketTransferCore per packet type. Each closed generic type has its
 * own instance field, so every packet struct gets exactly one transfer. On misuse, such as
 * registering twice or using an unregistered type, every method calls SphingoDebug.Break and
 * returns without acting.
 */
using UnityEngine;
using SphingoForUnity;

namespace Rpg
{
	public class RpgSpPacketTransfer<TPacket> where TPacket : struct
	{
		static public RpgSpPacketTransferCore<TPacket>		instance ;

		public static void	RegistPacket( RpgSpPacketId packetId, System.Func<System.IntPtr,TPacket> toPacket, SPE_MULTICAST_MODE multicastMode = default(SPE_MULTICAST_MODE) )
		{
			//	すでに登録されている場合は何もしない。
			if ( instance != null )
			{
				SphingoDebug.Break();
				return ;
			}

			//	指定されたパケットのトランスファーを作成
			instance = new RpgSpPacketTransferCore<TPacket>( packetId, toPacket, multicastMode ) ;
		}

		public static void	UnRegistPacket()
		{
			//	すでに解除されている場合は何もしない。
			if ( instance == null )
			{
				SphingoDebug.Break();
				return ;
			}

			//	解除
			instance.OnDestroy() ;

			//	パケットのトランスファーをなくす
			instance = null ;
		}

		/// <summary>
		/// Returns false without sending when the type is not registered; otherwise it returns the
		/// core's send result.
		/// </summary>
		public static bool	SendData( TPacket packet )
		{
			//	登録がキャンセルされていたら
			if ( instance == null )
			{
				SphingoDebug.Break();
				return false ;
			}

			return instance.sendData_( packet ) ;
		}

		/// <summary>
		/// Several handlers may be attached, and all of them run for each received packet of this
		/// type.
		/// </summary>
		public static void	AddReceiveCallback( System.Action<uint/*senderSpid*/,TPacket> onReceive )
		{
			//	登録がキャンセルされていたら
			if ( instance == null )
			{
				SphingoDebug.Break();
				return ;
			}

			//	受信コールバックを登録
			instance.OnReceive += onReceive ;
		}

		public static void	RemoveReceiveCallback( System.Action<uint/*senderSpid*/,TPacket> onReceive )
		{
			//	登録がキャンセルされていない場合にしか作動しない
			if ( instance == null )
			{
				SphingoDebug.Break();
				return ;
			}

			//	受信コールバックを登録削除
			instance.OnReceive -= onReceive ;
		}
	}
}
