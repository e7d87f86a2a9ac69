/*
 * Produces a local reply for the registration request. cmdEntry finishes immediately with a new
 * SimJsonNearFriendRequestRegist, whose res and stat are 0 and whose msg is empty.
 */
namespace Simulation
{
// ------------------------------------------------------------
public class SimSeqDummyServerNearFriendRequestRegist : DRAROTEC.SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestNearFriendRequestRegist request_;
	
	public SimSeqDummyServerNearFriendRequestRegist(SimSeqHttpRequestNearFriendRequestRegist request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		var __result = new SimJsonNearFriendRequestRegist();
		Done(__result);
	}
}
}
