// Stand-in for the touch-gesture library's events (Gesture.onMultiTapE, Gesture.onSwipeE with Tap and
// SwipeInfo): no gesture detector runs here, so the events are never raised.
using System;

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
	public static event Action<Tap> onMultiTapE;
	public static event Action<SwipeInfo> onSwipeE;
}
