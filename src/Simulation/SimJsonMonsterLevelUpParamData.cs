/*
 * Plain level-up record with two integer fields and four float fields, all starting at zero.
 */
namespace Simulation
{
    public class SimJsonMonsterLevelUpParamData
    {
        public int levelUpItem;
        public int growthType;
        public float initialValue;
        public float ascendingCurve;
        public float rateOfClimb;
        public float monotonicIncrease;
    }
}
