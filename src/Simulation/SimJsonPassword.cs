/*
 * Carries the res, msg and stat values parsed from a Password reply; msg starts as an empty
 * string.
 */
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonPassword
    {
        public int res;
        public string msg = String.Empty;
        public int stat;
    }
}
