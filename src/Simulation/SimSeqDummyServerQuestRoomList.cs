/*
 * Answers the quest room list call locally by finishing at once with a new SimJsonQuestRoomList:
 * res and stat are 0, msg is empty and there are no rooms.
 */
using DRAROTEC;

namespace Simulation {
public class SimSeqDummyServerQuestRoomList : SimSeqHttpDummyServerBase {
    private SimSeqHttpRequestQuestRoomList request_;
    

    public SimSeqDummyServerQuestRoomList(SimSeqHttpRequestQuestRoomList request) {
        request_ = request;
    }
    
    protected override void cmdEntry() {
        SimJsonQuestRoomList response = new SimJsonQuestRoomList();
        Done(response);
    }
}
}
