/*
 * Sends and receives one packet type through Sphingo. The constructor registers cbReceive_ in
 * RpgSpPacketTable under the packet ID. Incoming buffers are decoded with the supplied function,
 * logged and raised through OnReceive, while sendData_ logs the packet and then sends it on a
 * fixed channel.
 */
using UnityEngine;
using SphingoForUnity;

namespace Rpg
{
	public class RpgSpPacketTransferCore<TPacket> where TPacket : struct
	{
		private const	int				ChannelNo			= 16 ;
		private const	int				DataSize			= 0 ;

		public	event System.Action<uint,TPacket>	OnReceive ;

		private RpgSpPacketId				packetId_ ;
		private SPE_MULTICAST_MODE		multicastMode_ ;
		private System.Func<System.IntPtr,TPacket>		toPacket_ ;

		/// <summary>
		/// OnReceive starts with an empty delegate, so raising it never meets null even with no
		/// subscribers. A second core built for the same ID replaces the first one's table entry.
		/// </summary>
		public RpgSpPacketTransferCore( RpgSpPacketId packetId, System.Func<System.IntPtr,TPacket> toPacket, SPE_MULTICAST_MODE multicastMode )
		{
			packetId_		= packetId ;
			multicastMode_	= multicastMode ;
			toPacket_		= toPacket ;

			//	初期化
			OnReceive		= delegate( uint spid, TPacket recvPacket ) {} ;

			//	受信コールバック
			RpgSpPacketTable.RegistCallback( packetId_, cbReceive_ ) ;
		}

		/// <summary>
		/// Only removes the table entry; OnReceive subscribers stay attached to this object.
		/// </summary>
		public void	OnDestroy()
		{
			//	受信コールバックを解除
			RpgSpPacketTable.UnRegistCallback( packetId_ ) ;
		}

		public bool	sendData_( TPacket packet )
		{
			SphingoDebug.PacketLog( packetId_.ToString() + ":" + packet.ToString() ) ;
			uint		seqNo ;
			return Sphingo.instance.SendData( packet, (int)packetId_, multicastMode_, ChannelNo, DataSize, out seqNo ) ;
		}

		/// <summary>
		/// Always returns true. The id argument is used only for the log line, and the sender ID is
		/// cast to uint before it reaches subscribers.
		/// </summary>
		private bool	cbReceive_( uint seqNo, SPT_SPID senderSpid, RpgSpPacketId id, System.IntPtr data )
		{
			TPacket		packet = toPacket_( data ) ;
			SphingoDebug.PacketLog( id.ToString() + ":" + packet.ToString() ) ;
			OnReceive( (uint)senderSpid, packet ) ;
			return true ;
		}
	}
}
