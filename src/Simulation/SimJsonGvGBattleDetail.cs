/*
 * Holds a result code, a status code and a message, which default to zero, zero and empty.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimJsonGvGBattleDetail
    {
        public int res = 0;
        public int stat = 0;
        public string msg = string.Empty;
    }
}
