/*
 * Dummy server that answers trade purchase requests without any network call. cmdEntry finishes at
 * once with a default response, where res and stat are 0.
 */
namespace Simulation
{

public class SimSeqDummyServerTradePurchase : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestTradePurchase request_;

	public SimSeqDummyServerTradePurchase(SimSeqHttpRequestTradePurchase request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		var jsonResponse = new SimJsonTradePurchase();
		
		Done(jsonResponse);
	}
}

} // Simulation
