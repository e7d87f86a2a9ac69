/*
 * Editor-wired parts of the comeback login bonus window: period, title and day labels, today's
 * bonus entries, tomorrow's labels and block, the open animation, and two texture loaders. Banner
 * and background textures are chosen by number. Each number is zero-padded to four digits and
 * inserted into a fixed asset path.
 */
using UnityEngine;

namespace Simulation {
public class SimUILoginBonusComeback : MonoBehaviour {
  [SerializeField]
  private UILabel _labelPeriod;
  public UILabel labelPeriod{get{return _labelPeriod;}}

  [SerializeField]
  private SimUITextureLoader _textureBanner;
  public int bannerNo{
    // For example, bannerNo 12 sets the filename to banner_login_0012.png in the Login folder.
    set{ _textureBanner.filename = "Assets/DLC/2DTextures/Login/banner_login_"
      + value.ToString("0000") + ".png"; } }

  [SerializeField]
  private SimUITextureLoader _textureBG;
  public int bgNo{set{ _textureBG.filename = "Assets/DLC/2DTextures/Login_Bg/login_bg_"
    + value.ToString("0000") + ".png"; } }

  [SerializeField]
  private UILabel[] _labelTitle = new UILabel[2];
  public string strTitle{set{
    // Every title label receives the same text; strDays does the same for its own labels.
    for(int i = 0; i < _labelTitle.Length; ++i)
    _labelTitle[i].text = value; } }
  [SerializeField]
  private UILabel[] _labelDays = new UILabel[2];
  public string strDays{set{
    for(int i = 0; i < _labelDays.Length; ++i)
    _labelDays[i].text = value; } }

  [SerializeField]
  private SimUILoginBonusComebackToday[] _todayBonus =
    new SimUILoginBonusComebackToday[3];
  public SimUILoginBonusComebackToday[] todayBonus{get{return _todayBonus;}}

  [SerializeField]
  private UILabel[] _labelTomorrow = new UILabel[3];
  public UILabel[] labelTomorrow{get{return _labelTomorrow;}}
  [SerializeField]
  private GameObject _tomorrowBonus;
  public GameObject tomorrowBonus{get {return _tomorrowBonus;} }

  [SerializeField]
  private Animation _animeOpen;
  public Animation animeOpen{get{return _animeOpen;}}

  /// <summary>
  /// Sets both textures in one call, producing the same paths as assigning bannerNo and then bgNo.
  /// </summary>
  public void Setup(int bannerNo, int bgNo){
    _textureBanner.filename = "Assets/DLC/2DTextures/Login/banner_login_" + bannerNo.ToString("0000") +".png";
    _textureBG.filename = "Assets/DLC/2DTextures/Login_Bg/login_bg_" + bgNo.ToString("0000") +".png";
   }
}
}
