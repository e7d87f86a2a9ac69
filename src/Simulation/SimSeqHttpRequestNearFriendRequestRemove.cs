/*
 * Request step for the NearFriendRequestRemove endpoint. It sends no form fields, because
 * setupField_ adds nothing. Deserialize parses the reply with
 * SimJsonNearFriendRequestRemoveSerializer and caches it in the result field. cmdDummyServer can
 * instead obtain a result from SimSeqDummyServerNearFriendRequestRemove over two phases. The res,
 * msg and stat getters all read from that one cached result.
 */
namespace Simulation
{
// ------------------------------------------------------------
//	SimSeqHttpRequestNearFriendRequestRemove
//	クライアントは、一定時間逢わなかった婚活プレイヤー同士がおり逢うを行う際に、↓を送信、サーバ側で近くの人リストから削除される
// ------------------------------------------------------------
public class SimSeqHttpRequestNearFriendRequestRemove : SimSeqHttpRequestBase
{
	public SimSeqHttpRequestNearFriendRequestRemove()
	{
	}
	
	// Json result
	private SimJsonNearFriendRequestRemove __jsonResult = null;
	
	public SimJsonNearFriendRequestRemove jsonResult{get{return __jsonResult;}}
	
	// /socialsv/friend/NearFriendRequestRemove.do
	protected override string url{get{return "/socialsv/friend/NearFriendRequestRemove.do";}}
	
	// setup SysHttpRequest.fields
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
	}
	
	// Convert json string to JsonResult data and return it.
	protected override object Deserialize(string __jsonText)
	{
		// Caching before returning is what lets jsonResult and the status getters see the parsed
		// reply.
		__jsonResult = Simulation.SimJsonNearFriendRequestRemoveSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	
	// Emulate actual server sequence
	private DRAROTEC.SysCommandRequest request_ = null;
	protected override void cmdDummyServer()
	{
		switch(phase)
		{
			case 0:
				
				// The dummy server receives this request, and phase then advances so that the next
				// call collects the result.
				WaitSequence(setupDummyServer_( new SimSeqDummyServerNearFriendRequestRemove(this) ));
				phase ++;//goto next;
				break;
				
			case 1:
				// A result of another type becomes null through the as-cast, and GetResCode then
				// reports -1.
				__jsonResult = lastRequest.result as SimJsonNearFriendRequestRemove;
				Done(__jsonResult);
				break;
		}
	}
	
	/// [Implement] result.res
	protected override int GetResCode()
	{
		// Until a result exists, the code is -1, the message is empty and the status is -1.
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
