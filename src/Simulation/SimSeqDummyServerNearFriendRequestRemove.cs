/*
 * Produces a local reply for the removal request. cmdEntry completes immediately with a new
 * SimJsonNearFriendRequestRemove, whose res and stat are 0 and whose msg is empty.
 */
namespace Simulation
{
// ------------------------------------------------------------
public class SimSeqDummyServerNearFriendRequestRemove : DRAROTEC.SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestNearFriendRequestRemove request_;
	
	public SimSeqDummyServerNearFriendRequestRemove(SimSeqHttpRequestNearFriendRequestRemove request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		var __result = new SimJsonNearFriendRequestRemove();
		Done(__result);
	}
}
}
