/*
 * At Start, flags every UIWidget below this object, inactive ones included, to ignore scroll
 * bounds; widgets added later stay unflagged.
 */
using UnityEngine;

namespace Simulation
{
  public class SimUIContinuationEff : MonoBehaviour
  {
    void Start()
    {
      //エフェクト系の一部のWigetが表示のためにScrollViewの影響を受けてしまうので
      //各Widgetに ignoreScrollBounds = true; のフラグを立て続けてあげる
      foreach (UIWidget obj in GetComponentsInChildren<UIWidget>(true))
      {
        obj.ignoreScrollBounds = true;
      }
    }
  }
}
