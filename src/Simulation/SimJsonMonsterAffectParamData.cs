/*
 * Pairs two integer fields with a nested affect parameter object that starts non-null.
 */
namespace Simulation
{
    public class SimJsonMonsterAffectParamData
    {
        public int guard;
        public int condFlag;
        public SimJsonAffectParamData parameter = new SimJsonAffectParamData();
    }
}
