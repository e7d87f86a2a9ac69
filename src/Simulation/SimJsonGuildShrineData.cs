/*
 * Holds the shrine level, its lock state, its unlock level and its buildings, with the building
 * array starting empty rather than null.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimJsonGuildShrineData
    {
        public int level = 0;
        public bool locked = false;
        public int unlockLevel = 0;
        public SimJsonGuildShrineBuilding[] building = new SimJsonGuildShrineBuilding[0];
    }
}
