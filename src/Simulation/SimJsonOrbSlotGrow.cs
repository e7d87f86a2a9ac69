/*
 * Carries an OrbSlotGrow reply: the shared res, msg and stat fields plus retryRate, isSuccess and
 * rainbowNum.
 */
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonOrbSlotGrow
    {
        public int res;
        public string msg = String.Empty;
        public int stat;
        public int retryRate;
        public bool isSuccess;
        public int rainbowNum;
    }
}
