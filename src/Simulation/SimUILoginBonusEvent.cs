/*
 * Editor-wired parts of the event login bonus window: cell positions, the open animation, and the
 * banner and background texture loaders.
 */
using UnityEngine;

namespace Simulation {
public class SimUILoginBonusEvent : MonoBehaviour {
  /** セルのx, y座標. */
  [SerializeField]
  private Transform[] _transCell = new Transform[15];
  public Transform[] posCell{get{return _transCell;} }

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
  /// Builds the same paths as the bannerNo and bgNo setters, padding each number to four digits;
  /// for example, 5 becomes 0005.
  /// </summary>
  public void Setup(int bannerNo, int bgNo){
    _textureBanner.filename = "Assets/DLC/2DTextures/Login/banner_login_" + bannerNo.ToString("0000") +".png";
    _textureBG.filename = "Assets/DLC/2DTextures/Login_Bg/login_bg_" + bgNo.ToString("0000") +".png";
   }

}
}
