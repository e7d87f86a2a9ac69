using System;
using DRAROTEC;

namespace Rpg.Battle
{
  /// <summary>
  /// チュートリアル用のイベントを管理するクラス
  /// </summary>
  public class TutorialEventHandler : SysSingletonBase<TutorialEventHandler>
  {
    /// <summary>
    /// イベントが発火するとき
    /// </summary>
    public static event Action<TutorialEventTrigger> onTrigger;

    /// <summary>
    /// 指定した発火条件でイベントを発火する
    /// </summary>
    /// <param name="trigger">発火条件</param>
    public static void Trigger(TutorialEventTrigger trigger)
    {
      // Doing nothing when there are no subscribers lets callers fire triggers at any time.
      if (onTrigger != null)
      {
        onTrigger(trigger);
      }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void OnSingletonAwake()
    {
      // The event is static, so it is cleared when the singleton is created and when it is
      // destroyed. Otherwise handlers from an earlier battle would keep receiving triggers.
      onTrigger = null;
    }

    /// <summary>
    /// 破棄
    /// </summary>
    protected override void OnSingletonDestroy()
    {
      onTrigger = null;
    }
  }
}
