/*
 * Statistics snapshot read from native memory: a run of uint counters followed by signed RTT, RTO,
 * last-error and queue fields. Layout is sequential with every field four bytes wide, so each
 * offset is four times the number of fields before it. Moving a field or changing its type shifts
 * every later value.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_ESCTP_NETSTAT
	{
		
		public uint SendAllocFailed;
		
		public uint RecvAllocFailed;
		
		public uint ReliableSent;
		
		public uint ReliableReceived;
		
		public uint UnreliableSent;
		
		public uint UnreliableReceived;
		
		public uint SackReceived;
		
		public uint SackSend;
		
		public uint FragmReceived;
		
		public uint PeerRwndOver;
		
		public uint ActiveAborts;
		
		public uint PassiveAborts;
		
		public uint FastRetranses;
		
		public uint TimerRetranses;
		
		public uint InitTimeover;
		
		public uint CookEchoTimeover;
		
		public uint ShutdownTimeover;
		
		public uint RetransTimeover;
		
		public uint ShutAckTimeover;
		
		public uint MaxGaps;
		
		public uint GapOverflow;
		
		public uint DupTsn;
		
		public uint AbandonedSend;
		
		public uint AbandonedRecv;
		
		public uint IllegalPktRecv;
		
		public uint IllegalPktSend;
		
		public uint RelOedererErr;
		
		public uint UnrelOedererErr;
		
		/// <summary>
		/// Sits at offset 112, after 28 uint counters; from here on the fields are signed int,
		/// except AssocEstablishedCnt.
		/// </summary>
		public int RTTMax;
		
		public int RTTMin;
		
		public uint AssocEstablishedCnt;
		
		public int LastError;
		
		public int RTO;
		
		public int RTOMax;
		
		public int RTOMin;
		
		/// <summary>
		/// Four count and size int pairs, one pair per queue; the struct ends after RaQsize at 172
		/// bytes.
		/// </summary>
		public int TxQnum;
		
		public int TxQsize;
		
		public int BndlQnum;
		
		public int BndlQsize;
		
		public int ReTxQnum;
		
		public int ReTxQsize;
		
		public int RaQnum;
		
		public int RaQsize;
	}
}
