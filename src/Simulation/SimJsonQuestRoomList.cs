/*
 * Response record for the room list: a result code, message, status and rooms, with room starting
 * as an empty array.
 */
using DRAROTEC;

namespace Simulation {
public class SimJsonQuestRoomList {
    public int res;
    public string msg = string.Empty;
    public int stat;
    public SimJsonQuestRoomData[] room = new SimJsonQuestRoomData[0];
}
}
