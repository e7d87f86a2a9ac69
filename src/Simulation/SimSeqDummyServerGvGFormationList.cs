/*
 * Answers a formation-list request locally: cmdEntry hands Done a default response with res and
 * stat 0, an empty message, and empty formation and monster arrays.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerGvGFormationList : SimSeqHttpDummyServerBase
	{
		public SimSeqDummyServerGvGFormationList( SimSeqHttpRequestGvGFormationList request )
		{
			request_ = request;
		}
	
		override protected void cmdEntry()
		{
			SimJsonGvGFormationList result = new SimJsonGvGFormationList();
			Done( result );
		}
		
		private SimSeqHttpRequestGvGFormationList request_;
	}
}
