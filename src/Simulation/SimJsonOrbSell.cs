/*
 * Carries the res, msg, stat, gold and medal values of an OrbSell reply; msg starts as an empty
 * string.
 */
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbSell
    {
        public int res;
        public string msg = String.Empty;
        public int stat;
        public int gold;
        public int medal;
    }
}
