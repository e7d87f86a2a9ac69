using System;
using System.Runtime.InteropServices;
using SphingoForUnity;
using SphingoSample;

public partial class SampleSphingo
{
	// 受信パケットの処理--------------------------------------------------------------
	/// <summary>
	/// Keeps the received packet for the status lines; the data pointer is valid only during the
	/// call, so the packet is copied out.
	/// </summary>
	private bool _packetTest1( uint seqNo, SPT_SPID senderSpid, SamplePacketId id, IntPtr data )
	{
		m_recvPacketTest1 = (SamplePacketTest1)Marshal.PtrToStructure( data, typeof( SamplePacketTest1 ) );
		return true;
	}

	private bool _packetTest2( uint seqNo, SPT_SPID senderSpid, SamplePacketId id, IntPtr data )
	{
		m_recvPacketTest2 = (SamplePacketTest2)Marshal.PtrToStructure( data, typeof( SamplePacketTest2 ) );
		return true;
	}
}
