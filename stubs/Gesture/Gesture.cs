// Stand-in for the touch-gesture library's events (Gesture.onMultiTapE, Gesture.onSwipeE with Tap and
// SwipeInfo): its detector, a behaviour that the first subscriber brings up, raises onMultiTapE for each touch
// that ends (a touch comes only from the host or a test, Input.SetTouches); no swipe is recognised.
using System;
using UnityEngine;

public class Tap
{
}

public class SwipeInfo
{
	public float angle;
	public float duration;
}

public static class Gesture
{
	static Action<Tap> multiTap_;
	static GestureDetector detector_;

	public static event Action<Tap> onMultiTapE
	{
		add
		{
			if (!detector_)
			{
				var go = new GameObject("Gesture");
				UnityEngine.Object.DontDestroyOnLoad(go);
				detector_ = go.AddComponent<GestureDetector>();
			}
			multiTap_ += value;
		}
		remove { multiTap_ -= value; }
	}
	public static event Action<SwipeInfo> onSwipeE;

	internal static void RaiseTap()
	{
		if (multiTap_ != null) multiTap_(new Tap());
	}
}

// The library's detector: looks at the frame's touches.
public class GestureDetector : MonoBehaviour
{
	void Update()
	{
		foreach (Touch touch in Input.touches)
			if (touch.phase == TouchPhase.Ended) Gesture.RaiseTap();
	}
}
