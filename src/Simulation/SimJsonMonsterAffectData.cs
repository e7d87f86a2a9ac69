/*
 * Holds a list of monster affect entries, starting as an empty array.
 */
namespace Simulation
{
    public class SimJsonMonsterAffectData
    {
        public SimJsonMonsterAffectParamData[] affects = new SimJsonMonsterAffectParamData[0];
    }
}
