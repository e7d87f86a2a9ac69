using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera that will have its viewport rectangle sampled.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Part of the rectangle to sample that determines the camera's viewport.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Part of the rectangle to sample that determines the camera's viewport.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Full size of the viewport that would be scaled by 1/2 of the height of the included rectangle.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Screen points are in pixels, so dividing by the screen size gives the 0..1 viewport
			// rect; its origin is bottom-left, which is why br.y is the y origin.
			Rect rect = new Rect(tl.x / Screen.width,
				br.y / Screen.height, (br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height);
			// Orthographic size is half the visible height, so a rect covering half the screen
			// height with fullSize 1 gives 0.5.
			float h = fullSize * rect.height;

			// Assigning only on change avoids touching the camera every frame when nothing moved.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != h) mCam.orthographicSize = h;
		}
	}
}
