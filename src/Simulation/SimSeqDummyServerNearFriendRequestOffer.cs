/*
 * Produces a local reply for the offer request. The constructor keeps the request it was built
 * for. cmdEntry finishes at once by passing a freshly constructed SimJsonNearFriendRequestOffer,
 * with only its constructor defaults, to Done.
 */
namespace Simulation
{
// ------------------------------------------------------------
public class SimSeqDummyServerNearFriendRequestOffer : DRAROTEC.SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestNearFriendRequestOffer request_;
	
	public SimSeqDummyServerNearFriendRequestOffer(SimSeqHttpRequestNearFriendRequestOffer request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		var __result = new SimJsonNearFriendRequestOffer();
		Done(__result);
	}
}
}
