/*
 * Holds the shop-view response's status fields res, msg and stat.
 */
using DRAROTEC;

namespace Simulation
{
    //
    // SimJsonShopView
    //

    public class SimJsonShopView
    {
        public int res;
        public string msg = string.Empty;
        public int stat;
    }
}
