/*
 * Dummy server for tutorial battle result requests. It completes at once with a default response,
 * where res, stat and nextTutorialId are 0.
 */
namespace Simulation
{

public class SimSeqDummyServerTutorialBattleResult : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestTutorialBattleResult request_;

	public SimSeqDummyServerTutorialBattleResult(SimSeqHttpRequestTutorialBattleResult request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		var jsonResponse = new SimJsonTutorialBattleResult();		
		
		Done(jsonResponse);
	}
}

} // Simulation
