/*
 * Exposes the editor-wired stamp sprite of a login bonus stamp.
 */
using UnityEngine;

namespace Simulation {
public class SimUILoginBonusStamp : MonoBehaviour {
  [SerializeField]
  private UISprite _sprStampGet;
  public UISprite sprStampGet{get{return _sprStampGet;}}
}
}
