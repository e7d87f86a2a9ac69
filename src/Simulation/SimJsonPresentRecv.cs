/*
 * Response record for receiving presents: the same paging fields as the present list, plus cp,
 * recvNum and a faceList of prize records, with both arrays empty by default.
 */
using Simulation;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonPresentRecv
    {
        public int res = 0;
        public string msg = string.Empty;
        public int stat = 0;
        public SimJsonPresentData[] list = new SimJsonPresentData[0];
        public int itemNum = 0;
        public int page = 0;
        public int pageMax = 0;
        public int cp = 0;
        public int recvNum = 0;
        public SimJsonPrizeData[] faceList = new SimJsonPrizeData[0];
    }
}
