/*
 * Response body for the scout request call, holding only a result code, a message and a status.
 */
namespace Simulation
{
    public class SimJsonGuildScoutRequest
    {

        public int res;
        public string msg = string.Empty;
        public int stat;
    }
}
