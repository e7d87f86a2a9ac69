/*
 * Holds the res, msg and stat values plus myPosition of a guild position change response.
 */
using DRAROTEC;
namespace Simulation
{
public class SimJsonGuildPositionChange
{
    public int res;

    public string msg = string.Empty;

    public int stat;

    public int myPosition;

}
}
