/*
 * Plain data holder pairing a scenario id with a display name and lock flag.
 */
using UnityEngine;

namespace Simulation
{
    public class SimJsonScenarioSubtitleData
    {
        public int     scenarioId;
        public string  name = string.Empty;
        public bool    isLock;
    };
}
