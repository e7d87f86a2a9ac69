/*
 * Groups the fields of a competition top response: res, stat and msg, plus ranking reports, event
 * and history objects, hunter rank info, quest data and rule data. Every reference field starts
 * non-null.
 */
namespace Simulation
{
// !! コードは自動生成されます 編集しないでください !!


#pragma warning disable 219, 414


/// json.SimJsonCompeTop
public class SimJsonCompeTop
{

	public int res;
	public int stat;
	public string msg = string.Empty;
	public SimJsonCompeRankingReport[] rankingReport = new SimJsonCompeRankingReport[0];
	public SimJsonCompeEventBegin eventBegin = new SimJsonCompeEventBegin();
	public SimJsonCompeBattleHistory battleHistory = new SimJsonCompeBattleHistory();
	public SimJsonCompeEventInfo eventInfo = new SimJsonCompeEventInfo();
	public SimJsonCompeHunterRankInfo hunterRankInfo = new SimJsonCompeHunterRankInfo();
	public SimJsonQuestData questData = new SimJsonQuestData();
	public SimJsonCompeRuleData compeRuleData = new SimJsonCompeRuleData();
}


#pragma warning restore 219, 414
}
