/*
 * Holds the res, msg and stat values of a guild scout accept response.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildScoutAccept
{
    public int res;

    public string msg = string.Empty;

    public int stat;

}
}
