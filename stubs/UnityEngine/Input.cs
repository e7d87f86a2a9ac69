// Part of the UnityEngine stand-in (the engine can't be had here): input. There is no touch screen, mouse or
// keyboard: nothing is pressed unless the host or a test sets it (SetKey, SetMouseButton, SetTouches) for the
// next frame; the player loop clears it at the end of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public enum KeyCode
	{
		None = 0, Escape = 27,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Home = 278,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public struct LocationInfo
	{
		public float latitude { get; internal set; }
		public float longitude { get; internal set; }
		public float altitude { get; internal set; }
		public float horizontalAccuracy { get; internal set; }
		public double timestamp { get; internal set; }
	}

	// No location device here: the user has not enabled it, and a start fails.
	public class LocationService
	{
		public bool isEnabledByUser { get { return false; } }
		public LocationServiceStatus status { get; private set; }
		public LocationInfo lastData { get { return new LocationInfo(); } }
		public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { status = LocationServiceStatus.Failed; }
		public void Stop() { status = LocationServiceStatus.Stopped; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys_ = new HashSet<KeyCode>(), lastKeys_ = new HashSet<KeyCode>();
		static readonly bool[] buttons_ = new bool[3], lastButtons_ = new bool[3];
		static Touch[] touches_ = new Touch[0];
		static readonly LocationService location_ = new LocationService();

		// ---- what the host or a test sets for the next frame ----
		public static void SetKey(KeyCode key) { keys_.Add(key); }
		public static void SetMouseButton(int button, Vector2 position) { buttons_[button] = true; mousePosition = position; }
		public static void SetTouches(params Touch[] touches) { touches_ = touches ?? new Touch[0]; }

		// Called by the player loop at the end of each frame: what was held is remembered for Down/Up, then cleared.
		internal static void EndFrame()
		{
			lastKeys_.Clear();
			lastKeys_.UnionWith(keys_);
			keys_.Clear();
			for (int i = 0; i < buttons_.Length; i++) { lastButtons_[i] = buttons_[i]; buttons_[i] = false; }
			touches_ = new Touch[0];
		}

		public static bool GetKey(KeyCode key) { return keys_.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys_.Contains(key) && !lastKeys_.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys_.Contains(key) && lastKeys_.Contains(key); }
		public static bool anyKey { get { return keys_.Count > 0 || buttons_[0] || buttons_[1] || buttons_[2]; } }
		public static bool GetMouseButton(int button) { return buttons_[button]; }
		public static bool GetMouseButtonDown(int button) { return buttons_[button] && !lastButtons_[button]; }
		public static bool GetMouseButtonUp(int button) { return !buttons_[button] && lastButtons_[button]; }
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touches_.Length; } }
		public static Touch[] touches { get { return (Touch[])touches_.Clone(); } }
		public static Touch GetTouch(int index) { return touches_[index]; }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
		public static LocationService location { get { return location_; } }
	}
}
