/*
 * Dummy server for URL multi battle start requests. cmdEntry finishes immediately with a newly
 * constructed SimJsonURLMultiBattleStart as its result.
 */
namespace Simulation
{

public class SimSeqDummyServerURLMultiBattleStart : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestURLMultiBattleStart request_;

	public SimSeqDummyServerURLMultiBattleStart(SimSeqHttpRequestURLMultiBattleStart request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		var jsonResponse = new SimJsonURLMultiBattleStart();
		
		Done(jsonResponse);
	}
}

} // Simulation
