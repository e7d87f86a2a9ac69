/*
 * Holds a quest room's settings as public fields with no behaviour: ids, access and lock flags, a
 * host and port, player limit, requirement, comment and multi options.
 */
using UnityEngine;

namespace Simulation
{
    public class SimQuestRoomInfo
    {
        public int questId;
        public int deckId;
        public bool friendOnly;
        public bool isLocked;
        public int keyword;
        public string msHost;
        public int msPort;
        public bool isURLMulti;
        public int maxPlayer;
        public int requirementId;
        public string comment;

        public int auto;
        public int continueLimit;

        public int superMulti;
        public string superMultiMessage;
    }
}
