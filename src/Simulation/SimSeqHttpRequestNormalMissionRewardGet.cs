/*
 * Request step for the NormalMissionRewardGet endpoint. The caller sets missionId, which becomes a
 * form field only once assigned. Deserialize parses the reply with
 * SimJsonNormalMissionRewardGetSerializer, filling the nested mission data and rereaseMenu, and
 * caches it. cmdDummyServer obtains a result locally from SimSeqDummyServerNormalMissionRewardGet
 * in two phases. The res, msg and stat getters read that cached result.
 */
namespace Simulation
{
// ------------------------------------------------------------
//	SimSeqHttpRequestNormalMissionRewardGet
//	NormalMissionのユーザー請け報酬取得
// ------------------------------------------------------------
public class SimSeqHttpRequestNormalMissionRewardGet : SimSeqHttpRequestBase
{
	public SimSeqHttpRequestNormalMissionRewardGet()
	{
	}
	
	// ミッションＩＤ；
	// This field is required.
	private int __missionId;
	public int missionId{get{return __missionId;} set{ __missionId = value; __missionId__set = true;}}
	// __missionId has been set?
	private bool __missionId__set = false;
	
	// Json result
	private SimJsonNormalMissionRewardGet __jsonResult = null;
	
	public SimJsonNormalMissionRewardGet jsonResult{get{return __jsonResult;}}
	
	// /socialsv/game/mission/NormalMissionRewardGet.do
	protected override string url{get{return "/socialsv/game/mission/NormalMissionRewardGet.do";}}
	
	// setup SysHttpRequest.fields
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		// The field is added only after the setter has run. Setting missionId = 12 sends missionId
		// with the text 12, while leaving it unset sends no fields.
		if(__missionId__set){ httpRequest.AddField("missionId", __missionId.ToString()); }
	}
	
	// Convert json string to JsonResult data and return it.
	protected override object Deserialize(string __jsonText)
	{
		// The cached result is what jsonResult exposes, along with its nested normalMission data.
		__jsonResult = Simulation.SimJsonNormalMissionRewardGetSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	
	// Emulate actual server sequence
	private DRAROTEC.SysCommandRequest request_ = null;
	protected override void cmdDummyServer()
	{
		switch(phase)
		{
			case 0:
				
				// Phase 0 hands this request to the dummy server and waits on that sequence.
				// Advancing phase makes the next call take the result.
				WaitSequence(setupDummyServer_( new SimSeqDummyServerNormalMissionRewardGet(this) ));
				phase ++;//goto next;
				break;
				
			case 1:
				// The as-cast yields null for a result of another type, and the getters then
				// return -1 or an empty message.
				__jsonResult = lastRequest.result as SimJsonNormalMissionRewardGet;
				Done(__jsonResult);
				break;
		}
	}
	
	/// [Implement] result.res
	protected override int GetResCode()
	{
		// -1 marks that no result is cached yet, as opposed to a parsed res of 0.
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
