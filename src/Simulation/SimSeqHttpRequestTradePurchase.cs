/*
 * Sends a trade purchase request. tradeId is sent as a form field only once it has been assigned.
 * The response text is parsed into a SimJsonTradePurchase, which both jsonResult and the result
 * code, message and status accessors read. In dummy mode, SimSeqDummyServerTradePurchase stands in
 * for the server over two phases.
 */
namespace Simulation
{

public class SimSeqHttpRequestTradePurchase : SimSeqHttpRequestBase
{
	int __tradeId = new int();
	/// <summary>
	/// This is set by the property setter, so a tradeId of 0 is still sent when it was assigned
	/// explicitly.
	/// </summary>
	bool __tradeId__set = false;	
	SimJsonTradePurchase __jsonResult;
	DRAROTEC.SysCommandRequest request_;

	public int tradeId 
	{
		get { return __tradeId; }
		set { __tradeId = value; __tradeId__set = true; }
	}
	
	public SimJsonTradePurchase jsonResult 
	{
		get { return __jsonResult; }
	}
	
	protected override string url
	{
		get { return "/socialsv/game/gacha/TradePurchase.do"; }
	}
	
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		if (__tradeId__set) {
			httpRequest.AddField("tradeId", __tradeId.ToString());
		}
	}	
	
	protected override object Deserialize(string __jsonText)
	{
		__jsonResult = SimJsonTradePurchaseSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	
	protected override void cmdDummyServer()
	{		
		// Phase 0 starts the dummy server and advances the phase. The next call takes case 1,
		// which reads the server's result, and any later phase value does nothing.
		switch(phase)
		{
			case 0:
			{
				WaitSequence(setupDummyServer_(new SimSeqDummyServerTradePurchase(this)));
				++phase;
				break;
			}
			case 1:
			{
				// The "as" cast yields null if the result has another type. The accessors below
				// then report -1 or the empty string.
				__jsonResult = lastRequest.result as SimJsonTradePurchase;
				Done(__jsonResult);
				break;
			}
		}		
	}
	
	protected override int GetResCode()
	{
		// -1 marks that no parsed response exists yet, for example before any reply has arrived.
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
