/*
 * Returns true only for event quest types 3 and 4.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimEventQuestUtil
    {
        public static bool HasLock(int eventQuestType)
        {
            return eventQuestType == 3 || eventQuestType == 4;
        }
    }
}
