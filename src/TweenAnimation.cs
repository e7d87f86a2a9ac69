using UnityEngine;

/// <summary>Tween the time of an animation's clip: the clip is held still and shown at each time in turn.</summary>
public class TweenAnimation : UITweener
{
	public float from;
	public float to;

	Animation mAnim;

	public Animation cachedAnimation
	{
		get
		{
			if (mAnim == null)
			{
				mAnim = GetComponent<Animation>();
			}
			return mAnim;
		}
	}

	/// <summary>Tween's current value: the clip time shown.</summary>
	public float value
	{
		get
		{
			AnimationState state = cachedState;
			return (state != null) ? state.time : 0f;
		}
		set
		{
			AnimationState state = cachedState;
			if (state == null) return;
			// Zero speed holds the pose, so Sample shows this one time instead of playing on.
			state.weight = 1f;
			state.time = value;
			state.speed = 0f;
			state.enabled = true;
			cachedAnimation.Sample();
		}
	}

	AnimationState cachedState
	{
		get
		{
			Animation anim = cachedAnimation;
			return (anim != null && anim.clip != null) ? anim[anim.clip.name] : null;
		}
	}

	/// <summary>Tween the value.</summary>
	protected override void OnUpdate (float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	/// <summary>Start the tweening operation: the clip time goes from 'from' to 'to' over the duration in seconds.</summary>
	static public TweenAnimation Begin (Animation anim, float from, float to, float duration)
	{
		TweenAnimation comp = UITweener.Begin<TweenAnimation>(anim.gameObject, duration);
		comp.mAnim = anim;
		comp.from = from;
		comp.to = to;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue () { from = value; }
	public override void SetEndToCurrentValue () { to = value; }
}
