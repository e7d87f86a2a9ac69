/*
 * A static dispatch map from packet ID to one receive delegate. Callback looks up the ID and
 * passes it the raw buffer, returning the handler's result, or false when no handler or only a
 * null one is registered.
 */
using UnityEngine;
using System.Collections.Generic;
using SphingoForUnity;

namespace Rpg
{
	public class RpgSpPacketTable
	{
		public delegate bool	DelegateReceivePacket( uint seqNo, SPT_SPID senderSpid, RpgSpPacketId id, System.IntPtr data ) ;

		private static Dictionary<RpgSpPacketId, DelegateReceivePacket>	cbReceives_		= new Dictionary<RpgSpPacketId, DelegateReceivePacket>() ;

		/// <summary>
		/// Registering an ID again replaces the earlier delegate, so each ID has at most one
		/// handler at any time.
		/// </summary>
		public static void	RegistCallback( RpgSpPacketId id, DelegateReceivePacket func )
		{
			if ( cbReceives_.ContainsKey(id) == false )
			{
				cbReceives_.Add( id, func ) ;
			}
			else
			{
				cbReceives_[id] = func ;
			}
		}

		/// <summary>
		/// Removing an ID that is not present does nothing.
		/// </summary>
		public static void	UnRegistCallback( RpgSpPacketId id )
		{
			cbReceives_.Remove( id ) ;
		}

		public static bool	Callback( uint seqNo, SPT_SPID senderSpid, RpgSpPacketId id, System.IntPtr data )
		{
			DelegateReceivePacket	func = null ;
			bool	isSearch = cbReceives_.TryGetValue( id, out func ) ;
			if ( isSearch == true && func != null )
			{
				return func.Invoke( seqNo, senderSpid, id, data ) ;
			}
			return false ;
		}
	}
}
