/*
 * Response record for a page of presents: result code, message, status, the present array (empty
 * by default) and paging counts.
 */
namespace Simulation
{
    public class SimJsonPresentList
    {
        public int res = 0;
        public string msg = string.Empty;
        public int stat = 0;
        public SimJsonPresentData[] list = new SimJsonPresentData[0];
        public int itemNum = 0;
        public int page = 0;
        public int pageMax = 0;
    }
}
