/*
 * Response record with res, msg, stat and cp, defaulting to zero or empty.
 */
namespace Simulation
{
  public class SimJsonQuestContinue
  {
    public int             res = 0;
    public string          msg = string.Empty;
    public int             stat = 0;
    public int             cp = 0;
  }
}
