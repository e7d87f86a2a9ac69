/*
 * Holds the res, msg and stat values of a guild scout cancel response.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildScoutCancel
{
    public int res;

    public string msg = string.Empty;

    public int stat;

}
}
