/*
 * Two integer arrays, both starting empty rather than null.
 */
namespace Simulation
{
  public class SimJsonPvPRivalQuestData
  {
    public int[]           getPoint = new int[0];
    public int[]           clearTime = new int[0];
  }
}
