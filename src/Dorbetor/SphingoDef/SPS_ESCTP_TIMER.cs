/*
 * Timer state made of six int fields and then two SPS_ESCTP_TMROBJ values; pReTxTmrObj and
 * pSackTmrObj are embedded inline, not pointers.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_ESCTP_TIMER
	{
		
		public int InitRetransCnt;
		
		public int ShutdownRetransCnt;
		
		public int SRTT;
		
		public int RTTVAR;
		
		public int RTO;
		
		public int ShutdownAckRecvCnt;
		
		public SPS_ESCTP_TMROBJ pReTxTmrObj;
		
		public SPS_ESCTP_TMROBJ pSackTmrObj;
	}
}
