/*
 * Holds the guild join request list response: result code, message, status, and player and
 * scout-player arrays that start out empty.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    // ギルド加入申請一覧
    public class SimJsonGuildJoinRequestList {
        public int res;
        public string msg = string.Empty;
        public int stat;
        public Simulation.SimJsonPlayerData[] player = new Simulation.SimJsonPlayerData[0];
        public Simulation.SimJsonPlayerData[] scoutPlayer = new Simulation.SimJsonPlayerData[0];
    }
}
