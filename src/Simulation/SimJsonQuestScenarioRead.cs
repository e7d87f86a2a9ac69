/*
 * Response record holding only a result code, message and status.
 */
using DRAROTEC;

namespace Simulation {
public class SimJsonQuestScenarioRead {
    public int res;
    public string msg = string.Empty;
    public int stat;
}
}
