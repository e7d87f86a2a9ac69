/*
 * Settings for one quest category; they default to zero, false, empty strings and an empty color
 * array, so absent keys leave those values.
 */
using DRAROTEC;
namespace Simulation
{
  public class SimJsonQuestCategoryBaseData
  {
    public int             id = 0;
    public int             questType = 0;
    public int             eventType = 0;
    public string          name = string.Empty;
    public string          shortName = string.Empty;
    public bool            enable = false;
    public int             priority = 0;
    public int[]           color = new int[0];
  }
}
