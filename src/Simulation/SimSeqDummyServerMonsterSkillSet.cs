/*
 * Completes the MonsterSkillSet dummy-server step: cmdEntry passes a new SimJsonMonsterSkillSet to
 * Done, so the reply has res 0, an empty msg and stat 0.
 */
using DRAROTEC;

namespace Simulation
{
/// <summary>
/// スキルセット ダミーサーバ
/// </summary>
public class SimSeqDummyServerMonsterSkillSet : SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestMonsterSkillSet request_;
	
	public SimSeqDummyServerMonsterSkillSet(SimSeqHttpRequestMonsterSkillSet request){
		this.request_ = request;
	}

	protected override void cmdEntry()
	{
		var json = new SimJsonMonsterSkillSet();
		Done(json);
	}
};

} // namespace Simulation
