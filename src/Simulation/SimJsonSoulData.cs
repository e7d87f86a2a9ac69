/*
 * Pairs a soul id with a count and an isNew flag.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimJsonSoulData
    {
        public int id = 0;
        public int num = 0;
        public bool isNew = false;
    }
}
