/*
 * Response record for a monster detail request, holding a result code, a message, a status and the
 * monster data.
 */
namespace Simulation
{
    public class SimJsonMonsterDetail
    {
        public int res;
        public string msg = string.Empty;
        public int stat;
        public SimJsonMonsterpediaData monster = new SimJsonMonsterpediaData();
    }
}
