/*
 * Produces a local reply for the mission reward request. cmdEntry calls Done at once with a new
 * SimJsonNormalMissionRewardGet, in which every integer is 0 and every array and string is empty.
 */
namespace Simulation
{
// ------------------------------------------------------------
public class SimSeqDummyServerNormalMissionRewardGet : DRAROTEC.SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestNormalMissionRewardGet request_;
	
	public SimSeqDummyServerNormalMissionRewardGet(SimSeqHttpRequestNormalMissionRewardGet request)
	{
		request_ = request;
	}
	
	protected override void cmdEntry()
	{
		var __result = new SimJsonNormalMissionRewardGet();
		Done(__result);
	}
}
}
