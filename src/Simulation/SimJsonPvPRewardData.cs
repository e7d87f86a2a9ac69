/*
 * Reward entry fields whose strings and array start empty rather than null.
 */
namespace Simulation
{
  public class SimJsonPvPRewardData
  {
    public string          title    = string.Empty;
    public string          detail   = string.Empty;
    public int             iconId   = 0;
    public SimJsonRewardData[]  reward   = new SimJsonRewardData[0];
  }
}
