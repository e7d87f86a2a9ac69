/*
 * Flat record of a quest's settings: integers, a title, four flags and two integer arrays. Every
 * field has a default, so a deserializer that finds no key for it leaves zero, false, an empty
 * string or an empty array in place. monster and monsterLv are separate arrays, and nothing here
 * ties their lengths together.
 */
using DRAROTEC;
namespace Simulation
{
  public class SimJsonQuestBaseData
  {
    public int             questId = 0;
    public string          title = string.Empty;
    public int             questClass = 0;
    public int             property = 0;
    public int             iconType = 0;
    public int             difficulty = 0;
    public int             boss = 0;
    public int             bossLv = 0;
    public int[]           monster = new int[0];
    public int[]           monsterLv = new int[0];
    public int             playLimit = 0;
    public bool            clearFog = false;
    public int             recommend = 0;
    public bool            fixedDeck = false;
    public bool            noGearBonus = false;
    public bool            noPremiumBonus = false;
  }
}
