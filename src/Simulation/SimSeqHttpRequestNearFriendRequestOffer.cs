/*
 * Request step for the NearFriendRequestOffer endpoint, built on SimSeqHttpRequestBase. Callers
 * may set fid, and setupField_ sends it as a form field only after that setter has run.
 * Deserialize parses the reply text with SimJsonNearFriendRequestOfferSerializer and caches the
 * result. cmdDummyServer produces a result locally through SimSeqDummyServerNearFriendRequestOffer
 * in two phases. The res, msg and stat getters read that cached result.
 */
namespace Simulation
{
// ------------------------------------------------------------
//	SimSeqHttpRequestNearFriendRequestOffer
//	近くの婚活プレイヤー同士がすれ違うと申請となる、OKを押すとお互いに友達になれる。
// ------------------------------------------------------------
public class SimSeqHttpRequestNearFriendRequestOffer : SimSeqHttpRequestBase
{
	public SimSeqHttpRequestNearFriendRequestOffer()
	{
	}
	
	// 相手ID;
	// This field is set optional.
	private int __fid;
	public int fid{get{return __fid;} set{ __fid = value; __fid__set = true;}}
	// __fid has been set?
	private bool __fid__set = false;
	
	// Json result
	private SimJsonNearFriendRequestOffer __jsonResult = null;
	
	public SimJsonNearFriendRequestOffer jsonResult{get{return __jsonResult;}}
	
	// /socialsv/friend/NearFriendRequestOffer.do
	protected override string url{get{return "/socialsv/friend/NearFriendRequestOffer.do";}}
	
	// setup SysHttpRequest.fields
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		// The set flag decides, not the value. Assigning fid = 0 still sends "0", while never
		// assigning it sends no field at all.
		if(__fid__set){ httpRequest.AddField("fid", __fid.ToString()); }
	}
	
	// Convert json string to JsonResult data and return it.
	protected override object Deserialize(string __jsonText)
	{
		// The parsed object is cached before it is returned, so jsonResult and the status getters
		// reflect it afterward.
		__jsonResult = Simulation.SimJsonNearFriendRequestOfferSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	
	// Emulate actual server sequence
	private DRAROTEC.SysCommandRequest request_ = null;
	protected override void cmdDummyServer()
	{
		// Phase 0 starts the dummy server sequence and waits on it. Phase 1 runs after that wait,
		// takes the finished result and ends this step.
		switch(phase)
		{
			case 0:
				
				WaitSequence(setupDummyServer_( new SimSeqDummyServerNearFriendRequestOffer(this) ));
				phase ++;//goto next;
				break;
				
			case 1:
				// If the finished request's result is not a SimJsonNearFriendRequestOffer, the
				// as-cast yields null, and the getters below fall back to their defaults.
				__jsonResult = lastRequest.result as SimJsonNearFriendRequestOffer;
				Done(__jsonResult);
				break;
		}
	}
	
	/// [Implement] result.res
	protected override int GetResCode()
	{
		// -1 here, an empty message and -1 status all mean that no result has been parsed or
		// produced yet.
		if(__jsonResult == null){ return -1; }
		return __jsonResult.res;
	}
	
	/// [Implement] result.msg
	protected override string GetErrorMessage()
	{
		if(__jsonResult == null){ return string.Empty; }
		return __jsonResult.msg;
	}
	
	/// [Implement] result.stat
	protected override int GetResStatus()
	{
		if(__jsonResult == null){ return -1; }
		return __jsonResult.stat;
	}
}
}
