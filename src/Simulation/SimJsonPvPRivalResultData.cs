/*
 * Ranking values plus reward and rival arrays, which start empty so serializing never meets null.
 */
namespace Simulation
{
  public class SimJsonPvPRivalResultData
  {
    public int             ranking = 0;
    public int             rankingMax = 0;
    public SimJsonMultiRewardData[]  reward = new SimJsonMultiRewardData[0];
    public SimJsonPvPBestRivalData[]  bestRivals = new SimJsonPvPBestRivalData[0];
  }
}
