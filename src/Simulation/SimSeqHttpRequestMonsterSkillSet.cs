/*
 * Sends a MonsterSkillSet request to a fixed path with optional breedId and skillId form fields
 * and turns the reply into a SimJsonMonsterSkillSet. Deserialize stores the parsed reply in
 * __jsonResult, and the result accessors read res, msg and stat from it. cmdDummyServer instead
 * runs SimSeqDummyServerMonsterSkillSet and takes its result.
 */
using DRAROTEC;

namespace Simulation
{
/// <summary>
/// スキルセット 定期Http送受信クラス
/// </summary>
public class SimSeqHttpRequestMonsterSkillSet : SimSeqHttpRequestBase
{
	private int   __breedId;
	/// <summary>
	/// Set only by the property setter, so a field is sent only when the caller assigned it, even
	/// if the value is 0.
	/// </summary>
	private bool  __breedId__set;
	private string   __skillId;
	private bool  __skillId__set;
	private SimJsonMonsterSkillSet __jsonResult = null;

	public int breedId{
		get {
			return __breedId;
		}
		set {
			__breedId = value;
			__breedId__set = true;
		}
	}

	public string skillId{
		get {
			return __skillId;
		}
		set {
			__skillId = value;
			__skillId__set = true;
		}
	}
	public SimJsonMonsterSkillSet jsonResult {
		get { return __jsonResult; }
	}

	private SysCommandRequest request_;

	/// <summary>
	/// URI取得
	/// </summary>
	protected override string url{
		get { return "/socialsv/game/breed/MonsterSkillSet.do"; }
	}

	/// <summary>
	/// リクエスト数値セット
	/// </summary>
	protected override void setupField_(SysHttpRequest httpRequest)
	{
		if( __breedId__set ){
			httpRequest.AddField("breedId", __breedId.ToString());
		}
		if( __skillId__set ){
			// If skillId was assigned null, this ToString call throws NullReferenceException.
			httpRequest.AddField("skillId", __skillId.ToString());
		}
	}

	/// <summary>
	/// Json parse
	/// </summary>
	protected override object Deserialize(string __jsonText){
		__jsonResult = SimJsonMonsterSkillSetSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
		return __jsonResult;
	}
	

	/// <summary>
	/// function: runServer
	/// </summary>
	protected override void cmdDummyServer()
	{
		switch (phase) {
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerMonsterSkillSet(this)));
			++phase;
			break;
		case 1:
			// The as cast gives null if the dummy server's result is not a SimJsonMonsterSkillSet,
			// and the accessors below then report -1 or an empty message.
			__jsonResult = lastRequest.result as SimJsonMonsterSkillSet;
			Done(__jsonResult);
			break;
		}
	}

	protected override int GetResCode(){
		if (__jsonResult == null){
			return -1;
		}
		return __jsonResult.res;
	}

	protected override string GetErrorMessage(){
		if (__jsonResult == null){
			return string.Empty;
		}
		return __jsonResult.msg;
	}

	protected override int GetResStatus(){
		if (__jsonResult == null){
			return -1;
		}
		return __jsonResult.stat;
	}
}

} // namespace Simulation
