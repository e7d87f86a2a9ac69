/*
 * Fades a sprite that covers the whole panel. Out raises its alpha from 0 to 1 over FadeOutTime.
 * Hold shows FadeColor at its own alpha for as long as HoldPause is set. In lowers the alpha from
 * 1 to 0 over FadeInTime. The colour is written every frame from Dispatch.
 */
using UnityEngine;

namespace Rpg.Battle.Transition
{
  /// <summary>
  /// フェードイン・アウトする遷移用オブジェクト
  /// </summary>
  public class SimpleFade : SceneTransition
  {
    [SerializeField]
    private UISprite wall;

    [SerializeField]
    private int paddingW;

    [SerializeField]
    private int paddingH;

    [SerializeField]
    private float fadeOutTime = 1f;

    [SerializeField]
    private float holdTime = 0f;

    [SerializeField]
    private float fadeInTime = 1f;


    [SerializeField]
    private Color fadeColor = Color.black;

    public float FadeOutTime
    {
      get
      {
        return fadeOutTime;
      }
      set
      {
        fadeOutTime = value;
      }      
    }

    public float FadeInTime
    {
      get
      {
        return fadeInTime;
      }
      set
      {
        fadeInTime = value;
      }      
    }

    public float HoldTime
    {
      get
      {
        return holdTime;
      }
      set
      {
        holdTime = value;
      }      
    }

    public Color FadeColor
    {
      get
      {
        return fadeColor;
      }
      set
      {
        fadeColor = value;
      }
    }

    /// <summary>
    /// フェードを一時停止するフラグを取得/設定
    /// </summary>
    public bool HoldPause
    {
      get;
      set;
    }

    /// <summary>
    /// Start
    /// </summary>
    protected override void Start()
    {
      UIPanel panel = UIPanel.Find(transform);
      // The sprite takes the enclosing panel's size plus padding, so the fade covers the panel's
      // edges.
      wall.width = (int)panel.width + paddingW;
      wall.height = (int)panel.height + paddingH;

      // The size is set before base.Start begins the phases, because the first Dispatch runs
      // straight away.
      base.Start();
    }

    /// <summary>
    /// SimpleFade 生成
    /// </summary>
    /// <returns>SimpleFade</returns>
    public static SimpleFade Create()
    {
      return Create("SimpleFade") as SimpleFade;
    }

    protected override bool Dispatch(float elapsedTime)
    {
      Color color = FadeColor;
      bool ret = false;

      switch (CurrentState)
      {
      case State.Out:
        // With FadeOutTime 1 and elapsed 0.25, alpha is 0.25. A zero or negative time gives full
        // alpha at once, and the phase ends on its first call.
        color.a = (FadeOutTime > 0f) ? Mathf.Clamp01(elapsedTime / FadeOutTime) : 1f;
        ret = elapsedTime < FadeOutTime;
        break;
      case State.Hold:
        // Alpha is not changed here, so during Hold the wall shows FadeColor's own alpha.
        ret = HoldPause;
        break;
      case State.In:
        // With FadeInTime 2 and elapsed 0.5, alpha is 1 - 0.25 = 0.75; a zero time clears the wall
        // at once.
        color.a = (FadeInTime > 0f) ? 1f - Mathf.Clamp01(elapsedTime / FadeInTime) : 0f;
        ret = elapsedTime < FadeInTime;
        break;
      }

      // Written on every call, including the last one of each phase, so each phase ends at its
      // final colour.
      wall.color = color;
      return ret;
    }
  }
}
