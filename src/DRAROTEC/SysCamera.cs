/*
 * Registers this object's Camera, tagged with the inspector-set camera type, with the
 * SysCameraClip singleton and an optional UICamera with SysUIPanelManager on Start, then removes
 * both on OnDestroy.
 */
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>カメラ用.</summary>
	public class SysCamera : MonoBehaviour
	{
		[SerializeField]
		private SysCameraType _cameraType;

		[SerializeField]
		private UICamera _uiCamera;

		public SysCameraType cameraType { get { return _cameraType; } }

		void Start()
		{
			// With no SysCameraClip instance the camera is simply left unmanaged.
			if (SysSingletonBase<SysCameraClip>.instance != null)
			{
				SysSingletonBase<SysCameraClip>.instance.AddCamera(GetComponent<Camera>(), cameraType);
			}

			if (_uiCamera != null)
			{
				SysUIPanelManager.AddUICamera(_uiCamera);
			}
		}

		void OnDestroy()
		{
			if (SysSingletonBase<SysCameraClip>.instance != null)
			{
				SysSingletonBase<SysCameraClip>.instance.RemoveCamera(GetComponent<Camera>());
			}

			if (_uiCamera != null)
			{
				SysUIPanelManager.RemoveUICamera(_uiCamera);
			}
		}
	}
}
