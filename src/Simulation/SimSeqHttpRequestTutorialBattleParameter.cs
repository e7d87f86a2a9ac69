/*
 * Sends a tutorial battle parameter request that carries an optional questId field. It parses the
 * reply into a SimJsonTutorialBattleParameter, stored in __jsonResult, where jsonResult and the
 * code, message and status getters read it. The dummy server path creates
 * SimSeqDummyServerTutorialBattleParameter, waits on it, and then completes with its typed result.
 */
namespace Simulation
{

public class SimSeqHttpRequestTutorialBattleParameter : SimSeqHttpRequestBase
{
	int __questId = new int();
	/// <summary>
	/// This flag becomes true in the setter, so only an assigned questId is added to the request,
	/// even an assigned 0.
	/// </summary>
	bool __questId__set = false;	
	SimJsonTutorialBattleParameter __jsonResult;
	DRAROTEC.SysCommandRequest request_;

	public int questId 
	{
		get { return __questId; }
		set { __questId = value; __questId__set = true; }
	}
	
	public SimJsonTutorialBattleParameter jsonResult 
	{
		get { return __jsonResult; }
	}
	
	protected override string url
	{
		get { return "/socialsv/game/tutorial/TutorialBattleParameter.do"; }
	}
	
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		if (__questId__set) {
			httpRequest.AddField("questId", __questId.ToString());
		}
	}	
	
	protected override object Deserialize(string __jsonText)
	{
		// The parsed object is both kept for the accessors and returned to the caller.
		__jsonResult = SimJsonTutorialBattleParameterSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	
	protected override void cmdDummyServer()
	{		
		// Case 0 launches the dummy server and moves to phase 1. Case 1 then takes the result and
		// ends the sequence.
		switch(phase)
		{
			case 0:
			{
				WaitSequence(setupDummyServer_(new SimSeqDummyServerTutorialBattleParameter(this)));
				++phase;
				break;
			}
			case 1:
			{
				// If the result is not a SimJsonTutorialBattleParameter, this becomes null.
				__jsonResult = lastRequest.result as SimJsonTutorialBattleParameter;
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
		if (__jsonResult == null) {
			return string.Empty;
		}
		return __jsonResult.msg;
	}
	
	protected override int GetResStatus()
	{
		// A status of -1 is returned when no response has been parsed or when the typed cast
		// failed.
		if (__jsonResult == null) {
			return -1;
		}
		return __jsonResult.stat;
	}
}

} // Simulation
