/*
 * Answers the scenario-read call locally by finishing at once with a new SimJsonQuestScenarioRead,
 * whose res and stat are 0 and whose msg is empty.
 */
using DRAROTEC;

namespace Simulation {
public class SimSeqDummyServerQuestScenarioRead : SimSeqHttpDummyServerBase {
    private SimSeqHttpRequestQuestScenarioRead request_;
    

    public SimSeqDummyServerQuestScenarioRead(SimSeqHttpRequestQuestScenarioRead request) {
        request_ = request;
    }
    
    protected override void cmdEntry() {
        SimJsonQuestScenarioRead response = new SimJsonQuestScenarioRead();
        Done(response);
    }
}
}
