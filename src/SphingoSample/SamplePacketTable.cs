// packet table manager
using System;
using SphingoForUnity;

namespace SphingoSample
{
	public class SamplePacketTable
	{
		public delegate bool DelegateReceivePacket( uint seqNo, SPT_SPID senderSpid, SamplePacketId id, IntPtr data );

		/// <summary>
		/// Two slots mean only ids 0 and 1 are accepted, so the length must grow if more packet ids
		/// are added.
		/// </summary>
		static DelegateReceivePacket[]	s_recvPacketCbkTable = new DelegateReceivePacket[2];

		/// <summary>
		/// Out-of-range ids stop in the debugger and are ignored. Registering the same id again
		/// replaces the earlier callback, so each id has one handler.
		/// </summary>
		static public void RegisterCallback( SamplePacketId id, DelegateReceivePacket func )
		{
			if ( (int)id < 0 || (int)id >= s_recvPacketCbkTable.Length )
			{
				SphingoDebug.Break();
				return;
			}
			s_recvPacketCbkTable[(int)id] = func;
		}

		/// <summary>
		/// Returns false for an out-of-range id or an empty slot, and otherwise returns whatever
		/// the registered callback returns.
		/// </summary>
		static public bool Callback( uint seqNo, SPT_SPID senderSpid, SamplePacketId id, IntPtr data )
		{
			if ( (int)id < 0 || (int)id >= s_recvPacketCbkTable.Length )
			{
				SphingoDebug.Break();
				return false;
			}
			if ( s_recvPacketCbkTable[(int)id] != null )
			{
				return s_recvPacketCbkTable[(int)id]( seqNo, senderSpid, id, data );
			}
			return false;
		}

		/// <summary>
		/// Returns the live array itself, so writing through it changes which callback Callback
		/// dispatches to.
		/// </summary>
		static public DelegateReceivePacket[] callbackTable
		{
			get { return s_recvPacketCbkTable; }
		}
	}
}
