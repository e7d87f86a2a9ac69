/*
 * Carries the res, msg and stat values parsed from an OrbRemove reply; msg starts as an empty
 * string, not null.
 */
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbRemove
    {
        public int res;
        public string msg = String.Empty;
        public int stat;
    }
}
