/*
 * Holds the res, msg and stat values of a guild log post response.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildLogPost
{
    public int res;

    public string msg = string.Empty;

    public int stat;

}
}
