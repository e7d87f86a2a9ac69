// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Turns touches into messages to the touched object (OnPress, OnClick, OnLongTap ...).
/// There is no screen here: the host or a test names the object touched and calls Notify, Press or Click.</summary>
public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	/// <summary>Whether more than one finger may touch at a time.</summary>
	public bool allowMultiTouch = true;

	/// <summary>The layers whose objects a touch seen through this camera may reach. The host names the object
	/// touched itself (art and scenes, and so the layers of the UI, are not here), so it is kept, not applied.</summary>
	public LayerMask eventReceiverMask = -1;

	Camera mCam;

	/// <summary>The camera the UI is seen through, on the same object.</summary>
	public Camera cachedCamera
	{
		get
		{
			if (mCam == null) mCam = GetComponent<Camera>();
			if (mCam == null) mCam = gameObject.AddComponent<Camera>();
			return mCam;
		}
	}

	/// <summary>The object the last press went to.</summary>
	static public GameObject currentTouch;

	/// <summary>The camera that handles events: the first one enabled.</summary>
	static public UICamera eventHandler
	{
		get
		{
			foreach (UICamera cam in list)
				if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy) return cam;
			return null;
		}
	}

	/// <summary>The UI camera serving the layer (a UI camera serves the layer it is on).</summary>
	static public UICamera FindCameraForLayer (int layer)
	{
		foreach (UICamera cam in list)
			if (cam != null && cam.gameObject.layer == layer) return cam;
		return null;
	}

	/// <summary>Sends the message to every script on the object, as a touch does.</summary>
	static public void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A press on the object, or its release.</summary>
	static public void Press (GameObject go, bool pressed)
	{
		currentTouch = pressed ? go : null;
		Notify(go, "OnPress", pressed);
	}

	/// <summary>A tap: press, release, then click.</summary>
	static public void Click (GameObject go)
	{
		Press(go, true);
		Press(go, false);
		Notify(go, "OnClick", null);
	}

	protected void Awake () { list.Add(this); }
	protected void OnDestroy () { list.Remove(this); }
}

/// <summary>Hands the touches an object receives on to delegates, for scripts that are not on the object.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);

	public object parameter;

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VoidDelegate onLongTap;

	void OnClick () { if (onClick != null) onClick(gameObject); }
	void OnPress (bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnLongTap () { if (onLongTap != null) onLongTap(gameObject); }

	/// <summary>The listener of the object, added if it has none.</summary>
	static public UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
