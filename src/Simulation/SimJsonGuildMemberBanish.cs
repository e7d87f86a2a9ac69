/*
 * Holds the res, msg and stat values of a guild member banish response.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildMemberBanish
{
    public int res;

    public string msg = string.Empty;

    public int stat;

}
}
