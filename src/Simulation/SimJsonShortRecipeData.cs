/*
 * Holds three integers: itemId, num and rainbowNum.
 */
using DRAROTEC;

namespace Simulation
{
    //
    // SimJsonShortRecipeData
    //

    public class SimJsonShortRecipeData
    {
        public int itemId;
        public int num;
        public int rainbowNum;
    }
}
