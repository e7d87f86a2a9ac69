/*
 * Holds an id and two int arrays of slot rates; both arrays start empty rather than null.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbSlotLevelupBaseData
    {
        public int id;
        public int[] normalSlotRate = new int[] {  };
        public int[] extraSlotRate = new int[] {  };
    }
}
