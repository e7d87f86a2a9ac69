/*
 * Plain record pairing an int category with an int param, both 0 by default.
 */
namespace Simulation
{
    public class SimJsonPremiumPackParamBaseData
    {
        public int category = 0;
        public int param = 0;
    }
}
