// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

/// <summary>Plays a clip of a legacy Animation forwards or backwards and calls onFinished once it has stopped.</summary>
public class ActiveAnimation : MonoBehaviour
{
	/// <summary>Called on the frame after the clip has stopped playing.</summary>
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	Animation mAnim;
	string mClip;
	bool mNotify = false;

	/// <summary>Whether the clip played (every clip of the animation, when none was named) is still playing.</summary>
	public bool isPlaying
	{
		get
		{
			if (mAnim == null) return false;
			if (!string.IsNullOrEmpty(mClip)) return mAnim.IsPlaying(mClip);
			return mAnim.isPlaying;
		}
	}

	void Update ()
	{
		if (!mNotify || isPlaying) return;
		mNotify = false;
		EventDelegate.Execute(onFinished);
	}

	/// <summary>Starts the clip (or the animation's default clip, or all its clips) from its start, or from its end backwards.</summary>
	void Begin (string clipName, Direction dir, bool crossFade, float fadeLength)
	{
		if (string.IsNullOrEmpty(clipName) && mAnim.clip != null) clipName = mAnim.clip.name;
		mClip = clipName;
		List<AnimationState> states = new List<AnimationState>();
		foreach (AnimationState state in mAnim)
			if (string.IsNullOrEmpty(clipName) || state.name == clipName) states.Add(state);

		foreach (AnimationState state in states)
		{
			bool reverse = dir == Direction.Reverse || (dir == Direction.Toggle && state.enabled && state.speed > 0f);
			if (crossFade) mAnim.CrossFade(state.name, fadeLength);
			else if (!string.IsNullOrEmpty(clipName)) mAnim.Play(state.name);
			else state.enabled = true;
			float speed = Mathf.Abs(state.speed);
			if (speed == 0f) speed = 1f;
			state.speed = reverse ? -speed : speed;
			state.time = reverse ? state.length : 0f;
			if (state.length <= 0f) state.enabled = false;
		}
		mNotify = true;
		enabled = true;
	}

	static ActiveAnimation Get (Animation anim)
	{
		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		aa.mAnim = anim;
		return aa;
	}

	static public ActiveAnimation Play (Animation anim, Direction playDirection) { return Play(anim, null, playDirection); }

	static public ActiveAnimation Play (Animation anim, string clipName, Direction playDirection)
	{
		if (anim == null) return null;
		ActiveAnimation aa = Get(anim);
		aa.Begin(clipName, playDirection, false, 0f);
		return aa;
	}

	/// <summary>As Play, blending from what plays now over the fade time.</summary>
	static public ActiveAnimation CrossFade (Animation anim, string clipName, float fadeLength, Direction playDirection)
	{
		if (anim == null) return null;
		ActiveAnimation aa = Get(anim);
		aa.Begin(clipName, playDirection, true, fadeLength);
		return aa;
	}
}
