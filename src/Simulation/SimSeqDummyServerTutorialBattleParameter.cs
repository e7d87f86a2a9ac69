/*
 * Dummy server for tutorial battle parameter requests. cmdEntry immediately completes with a
 * default response that holds an empty nested battle parameter.
 */
namespace Simulation
{

public class SimSeqDummyServerTutorialBattleParameter : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestTutorialBattleParameter request_;

	public SimSeqDummyServerTutorialBattleParameter(SimSeqHttpRequestTutorialBattleParameter request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		var jsonResponse = new SimJsonTutorialBattleParameter();
		
		Done(jsonResponse);
	}
}

} // Simulation
