/*
 * Carries a keyword input outcome: a lock flag and the numeric keyword.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimQuestKeywordInputResult
    {
        public bool isLocked;
        public int keyword;
    }
}
