/*
 * Shows a quest title panel as a scene transition. It slides in from the left over Duration, waits
 * while HoldPause is set, then plays the attached Animation forward, and stays in the In phase
 * until that animation stops. Awake sets the off-screen start position and hooks the In phase to
 * start the animation.
 */
using UnityEngine;

namespace Rpg.Battle.Transition
{
  [RequireComponent(typeof(Animation))]
  public class QuestTitle : SceneTransition
  {
    [SerializeField]
    private float duration = 0.5f;

    [SerializeField]
    private float waitRate = 0.5f;

    [SerializeField]
    private UILabel dispTitle;

    [SerializeField]
    private UILabel dispDifficulty;

    private Animation anim;

    private ActiveAnimation activeAnim;

    private Transform cachedTrans;

    //横幅
    private float screenWidth;

    public string Title
    {
      get
      {
        return dispTitle.text;
      }
      set
      {
        dispTitle.text = value;
      }
    }

    public string Difficulty
    {
      get
      {
        return dispDifficulty.text;
      }
      set
      {
        dispDifficulty.text = value;
      }
    }

    public float Duration
    {
      get
      {
        return duration;
      }
      set
      {
        duration = value;
      }
    }

    public float WaitRate
    {
      get
      {
        return waitRate;
      }
      set
      {
        waitRate = value;
      }
    }

    public bool HoldPause
    {
      get;
      set;
    }

    private void Awake()
    {
      // In either landscape orientation, Screen.height is taken as the slide distance; otherwise
      // Screen.width is used.
      switch (Screen.orientation)
      {
      case ScreenOrientation.LandscapeLeft:
      case ScreenOrientation.LandscapeRight:
        screenWidth = Screen.height;
        break;
      default:
        screenWidth = Screen.width;
        break;
      }
      anim = GetComponent<Animation>();
      cachedTrans = transform;
      // Starts one slide distance to the left, so the panel begins off-screen before the Out phase
      // moves it.
      cachedTrans.localPosition = Vector3.left * screenWidth;

      // The handler runs before every phase but acts only when the In phase begins, giving In a
      // playing animation to wait on.
      onBeforeTransition += transition =>
      {
        if (transition.CurrentState == State.In)
        {
          activeAnim = ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);
        }
      };
    }

    public static QuestTitle Create()
    {
      return Create("QuestTitle") as QuestTitle;
    }

    protected override bool Dispatch(float elapsedTime)
    {
      bool ret = false;
      switch (CurrentState)
      {
      case State.Out:
        // With Duration 0.5 and elapsed 0.25, the panel sits halfway, at -screenWidth/2; once
        // elapsed reaches Duration it is clamped at the centre.
        cachedTrans.localPosition = Vector3.Lerp(Vector3.left * screenWidth, Vector3.zero, Mathf.Clamp01(elapsedTime / Duration));
        ret = elapsedTime < Duration;
        break;
      case State.Hold:
        ret = HoldPause;
        // Once the pause is released, the animation is started as the Hold phase ends.
        if (!ret)
        {
          activeAnim = ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);
        }
        break;
      case State.In:
        // In ends as soon as the animation stops, or at once if no animation was ever started.
        ret = activeAnim != null && activeAnim.isPlaying;
        break;
      }
      return ret;
    }
  }
}
