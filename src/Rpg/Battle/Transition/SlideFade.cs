/*
 * Slides a panel-sized sprite across the screen as a transition. Out moves it from one wall width
 * to the left into the centre over FadeOutTime. Hold pins it at the centre while HoldPause is set.
 * In moves it out to one wall width on the right over FadeInTime. The wall size set in Start also
 * sets the slide distance.
 */
using UnityEngine;

namespace Rpg.Battle.Transition
{
  /// <summary>
  /// スライドイン・アウトする遷移用オブジェクト
  /// </summary>
  public class SlideFade : SceneTransition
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

    /// <summary>
    /// Cached in Start, before the phases begin, because Dispatch moves this transform every frame.
    /// </summary>
    private Transform cachedTrans;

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
      cachedTrans = transform;

      //パネルのサイズに幅を合わせる
      UIPanel panel = UIPanel.Find(cachedTrans);
      // The slide distance used in Dispatch is this width, so paddingW also lengthens the travel.
      wall.width = (int)panel.width + paddingW;
      wall.height = (int)panel.height + paddingH;

      base.Start();
    }

    /// <summary>
    /// SlideFade 生成
    /// </summary>
    /// <returns>SlideFade</returns>
    public static SlideFade Create()
    {
      return Create("SlideFade") as SlideFade;
    }

    protected override bool Dispatch(float elapsedTime)
    {
      bool ret = false;
      switch (CurrentState)
      {
      case State.Out:
        //左隠れの位置から - 画面中央
        Vector3 moveTargetPosition = Vector3.left * wall.width;
        // With wall width 1000, FadeOutTime 1 and elapsed 0.25, x is -1000 * 0.75 = -750. A zero
        // time puts it at the centre at once.
        cachedTrans.localPosition = (FadeOutTime > 0f) ? moveTargetPosition * (1f - Mathf.Clamp01(elapsedTime / FadeOutTime)) : Vector3.zero;
        ret = elapsedTime < FadeOutTime; 
        break;
      case State.Hold:
        // Centring again here makes Hold start exactly in place, even if the last Out frame
        // stopped short.
        cachedTrans.localPosition = Vector3.zero;
        ret = HoldPause;
        break;
      case State.In:
        //移動開始から右隠れの位置まで
        Vector3 moveFromPosition = Vector3.right * wall.width;
        // With wall width 1000, FadeInTime 1 and elapsed 0.5, x is 500. A zero time jumps straight
        // to the off-screen right.
        cachedTrans.localPosition = (FadeInTime > 0f) ? moveFromPosition * Mathf.Clamp01(elapsedTime / FadeInTime) : moveFromPosition;
        ret = elapsedTime < FadeInTime;
        break;
      }
      return ret;
    }
  }
}
