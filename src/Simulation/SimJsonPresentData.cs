/*
 * Plain record for one present: a long id, two strings and a nested prize record that starts
 * non-null.
 */
namespace Simulation
{
    public class SimJsonPresentData
    {
        public long id = 0;
        public string text = string.Empty;
        public string obtainDate = string.Empty;
        public SimJsonPrizeData data = new SimJsonPrizeData();
    }
}
