using UnityEngine;


namespace TALVORA.Art.Capture
{
	/// <summary>
	/// 카메라를 이용하여 캡쳐를 제어한다.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class CaptureMovie : MonoBehaviour
	{
	}
}
