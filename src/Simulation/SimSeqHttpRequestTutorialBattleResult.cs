/*
 * Sends the tutorial battle result request with no form fields at all. The reply is parsed into a
 * SimJsonTutorialBattleResult, which is exposed through jsonResult and the result code, message
 * and status getters. In dummy mode, SimSeqDummyServerTutorialBattleResult is run, and the request
 * completes with its result in phase 1.
 */
namespace Simulation
{

public class SimSeqHttpRequestTutorialBattleResult : SimSeqHttpRequestBase
{	
	SimJsonTutorialBattleResult __jsonResult;
	DRAROTEC.SysCommandRequest request_;
	
	public SimJsonTutorialBattleResult jsonResult 
	{
		get { return __jsonResult; }
	}
	
	protected override string url
	{
		get { return "/socialsv/game/tutorial/TutorialBattleResult.do"; }
	}
	
	/// <summary>
	/// This endpoint takes no parameters, so nothing is added to the HTTP request.
	/// </summary>
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
	}	
	
	protected override object Deserialize(string __jsonText)
	{
		__jsonResult = SimJsonTutorialBattleResultSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	
	protected override void cmdDummyServer()
	{		
		switch(phase)
		{
			case 0:
			{
				WaitSequence(setupDummyServer_(new SimSeqDummyServerTutorialBattleResult(this)));
				++phase;
				break;
			}
			case 1:
			{
				// An "as" cast that fails leaves this null, so GetResCode returns -1.
				__jsonResult = lastRequest.result as SimJsonTutorialBattleResult;
				Done(__jsonResult);
				break;
			}
		}		
	}
	
	protected override int GetResCode()
	{
		if (__jsonResult == null) {
			return -1;
		}
		return __jsonResult.res;
	}
	
	protected override string GetErrorMessage()
	{
		// With no parsed response, the message is empty rather than null.
		if (__jsonResult == null) {
			return string.Empty;
		}
		return __jsonResult.msg;
	}
	
	protected override int GetResStatus()
	{
		if (__jsonResult == null) {
			return -1;
		}
		return __jsonResult.stat;
	}
}

} // Simulation
