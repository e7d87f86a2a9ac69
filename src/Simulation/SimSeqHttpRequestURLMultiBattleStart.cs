/*
 * Sends a URL multi battle start request that carries an optional mid and an optional clientRec.
 * Each of the two is sent only after its property has been assigned. The reply is parsed into a
 * SimJsonURLMultiBattleStart and kept for jsonResult and the result code, message and status
 * getters. The dummy server path runs SimSeqDummyServerURLMultiBattleStart in phase 0, and phase 1
 * completes with its result.
 */
namespace Simulation
{

public class SimSeqHttpRequestURLMultiBattleStart : SimSeqHttpRequestBase
{
	string __mid;
	/// <summary>
	/// Each value has its own set flag, so the two fields are sent independently. Assigning only
	/// clientRec, for example, sends clientRec alone.
	/// </summary>
	bool __mid__set = false;
	int __clientRec = new int();
	bool __clientRec__set = false;	
	SimJsonURLMultiBattleStart __jsonResult;
	DRAROTEC.SysCommandRequest request_;

	public string mid 
	{
		get { return __mid; }
		set { __mid = value; __mid__set = true; }
	}
	
	public int clientRec 
	{
		get { return __clientRec; }
		set { __clientRec = value; __clientRec__set = true; }
	}
	
	public SimJsonURLMultiBattleStart jsonResult 
	{
		get { return __jsonResult; }
	}
	
	protected override string url
	{
		get { return "/socialsv/game/quest/URLMultiBattleStart.do"; }
	}
	
	/// <summary>
	/// The fields are added in a fixed order, mid first and clientRec second, and each only when
	/// its flag is true.
	/// </summary>
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		if (__mid__set) {
			httpRequest.AddField("mid", __mid.ToString());
		}
		if (__clientRec__set) {
			httpRequest.AddField("clientRec", __clientRec.ToString());
		}
	}	
	
	protected override object Deserialize(string __jsonText)
	{
		__jsonResult = SimJsonURLMultiBattleStartSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	
	protected override void cmdDummyServer()
	{		
		switch(phase)
		{
			case 0:
			{
				WaitSequence(setupDummyServer_(new SimSeqDummyServerURLMultiBattleStart(this)));
				++phase;
				break;
			}
			case 1:
			{
				// If the dummy result has a different type, this becomes null, and the getters
				// then fall back to -1 and the empty string.
				__jsonResult = lastRequest.result as SimJsonURLMultiBattleStart;
				Done(__jsonResult);
				break;
			}
		}		
	}
	
	protected override int GetResCode()
	{
		// This returns -1 until a response has been parsed or assigned.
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
		if (__jsonResult == null) {
			return -1;
		}
		return __jsonResult.stat;
	}
}

} // Simulation
