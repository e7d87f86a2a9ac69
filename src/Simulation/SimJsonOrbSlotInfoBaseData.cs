/*
 * Holds an orb slot's current rarity and its maximum rarity as plain ints.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbSlotInfoBaseData
    {
        public int orbSlotRarity;
        public int orbSlotMaxRarity;
    }
}
