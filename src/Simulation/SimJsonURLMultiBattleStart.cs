/*
 * Carries one multi-battle start payload as public fields that
 * SimJsonURLMultiBattleStartSerializer fills and reads; strings start empty, and numbers and flags
 * start at zero and false.
 */
namespace Simulation
{
    public class SimJsonURLMultiBattleStart
    {
        public int res;
        public string msg = string.Empty;
        public int stat;
        public int continueLimit;
        public int auto;
        public bool expired;
        public int questId;
        public bool rec;
        public int deckNo;
        public string msHost = string.Empty;
        public int msPort;
        /// <summary>
        /// Created up front, so questData holds an object even before any deserialization assigns
        /// it.
        /// </summary>
        public SimJsonQuestData questData = new SimJsonQuestData();
        public bool isPassword;
        public int password;
        public int requirement;
        public string comment = string.Empty;
        public int superMulti;
        public string superMultiMessage = string.Empty;

        public SimJsonURLMultiBattleStart()
        {
        }
    }
}
