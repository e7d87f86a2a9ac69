/*
 * Editor-wired parts of the rookie login bonus window: cell positions, labels for remaining days,
 * login total and bonus count, the continuation bonus anchor, the open animation, and texture
 * loaders chosen by number.
 */
using UnityEngine;

namespace Simulation {
public class SimUILoginBonusRookie : MonoBehaviour {
  /** セルのx, y座標. */
  [SerializeField]
  private Transform[] _transCell = new Transform[15];
  public Transform[] posCell{get{return _transCell;} }

  /** 残り日数のテキスト》 */
  [SerializeField]
  private UILabel[] _labelRemainDate = new UILabel[2];
  /// <summary>
  /// Each label in _labelRemainDate receives the same text; strLoginTotal works the same way on its
  /// own array.
  /// </summary>
  public string strRemainDate{set{
    for(int i = 0; i < _labelRemainDate.Length; ++i)
    _labelRemainDate[i].text = value; } }

  /** 連続ログイン回数のテキスト》 */
  [SerializeField]
  private UILabel[] _labelTotalLoginDate = new UILabel[2];
  public string strLoginTotal{set{
    for(int i = 0; i < _labelTotalLoginDate.Length; ++i)
    _labelTotalLoginDate[i].text = value; } }

  /** 継続ログイン特典回数》 */
  [SerializeField]
  private UILabel _labelBonusDate;
  /// <summary>
  /// The count is written as its decimal text, so 3 shows as 3.
  /// </summary>
  public int numBonusDate{set{_labelBonusDate.text = value.ToString(); } }

  [SerializeField]
  private Transform _transBonusCell;
  public Transform posBonusCell{get{return _transBonusCell;} }

  [SerializeField]
  private Animation _animeOpen;
  public Animation animeOpen{get{return _animeOpen;} }

  [SerializeField]
  private SimUITextureLoader _textureBanner;
  public int bannerNo{
    set{ _textureBanner.filename = "Assets/DLC/2DTextures/Login/banner_login_"
      + value.ToString("0000") + ".png"; } }
  [SerializeField]
  private SimUITextureLoader _textureBG;
  public int bgNo{set{
      _textureBG.filename = "Assets/DLC/2DTextures/Login_Bg/login_bg_" + value.ToString("0000") + ".png"; } }
  /// <summary>
  /// Sets banner and background together, padding each number to four digits; for example, 7 and 12
  /// give banner_login_0007.png and login_bg_0012.png.
  /// </summary>
  public void Setup(int bannerNo, int bgNo){
    _textureBanner.filename = "Assets/DLC/2DTextures/Login/banner_login_" + bannerNo.ToString("0000") +".png";
    _textureBG.filename = "Assets/DLC/2DTextures/Login_Bg/login_bg_" + bgNo.ToString("0000") +".png";
   }

}
}
