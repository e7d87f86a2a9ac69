/*
 * Plain data record for one quest room as exchanged in JSON. Its strings start empty and its two
 * nested objects start as new instances, so a fresh record serializes without null fields.
 */
using DRAROTEC;

namespace Simulation {
public class SimJsonQuestRoomData {
    public string msHost = string.Empty;
    public int msPort;
    public int distSpid;
    public int lobbySpid;
    public int roomSpid;
    public int questType;
    public int eventType;
    public int questId;
    public int joinNum;
    public bool isPassword;
    public int rank;
    public int level;
    public int friend;
    public int totalPower;
    public int gender;
    public int weaponGearId;
    public int headGearId;
    public int bodyGearId;
    public int armGearId;
    public int face;
    public int userId;
    public int rec;
    public SimJsonPlayerData player = new SimJsonPlayerData();
    public SimJsonQuestQualifyData QuestQualifyData = new SimJsonQuestQualifyData();
    public int requirement;
    public string comment = string.Empty;
    public int continueLimit;
    public int auto;
    public int superMulti;
    public string superMultiMessage = string.Empty;
}
}
