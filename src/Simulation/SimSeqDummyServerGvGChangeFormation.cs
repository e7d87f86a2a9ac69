/*
 * Answers a formation-change request locally: cmdEntry completes at once with a default response
 * of res 0, stat 0, an empty message and an empty formation.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerGvGChangeFormation : SimSeqHttpDummyServerBase
	{
		public SimSeqDummyServerGvGChangeFormation( SimSeqHttpRequestGvGChangeFormation request )
		{
			request_ = request;
		}
	
		override protected void cmdEntry()
		{
			SimJsonGvGChangeFormation result = new SimJsonGvGChangeFormation();
			Done( result );
		}
		
		private SimSeqHttpRequestGvGChangeFormation request_;
	}
}
