/*
 * Carries an OrbTryEquip reply: res, msg, stat, a gearData object created up front, and remove.
 */
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbTryEquip
    {
        public int res;
        public string msg = String.Empty;
        public int stat;
        public SimJsonGearData gearData = new SimJsonGearData();
        public int remove;
    }
}
