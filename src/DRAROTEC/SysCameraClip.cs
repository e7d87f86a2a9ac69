/*
 * Fits the game view to a design resolution. It picks a target height-to-width ratio and shrinks
 * every registered camera's viewport to a centred letterbox or pillarbox of that ratio. It scales
 * orthographic cameras and UIRoot manual heights by that ratio over the design ratio, and stores
 * bias values that map screen pixels into design coordinates. Cameras and UIRoots are registered
 * from outside, each remembering its original size so the disabled path can restore it.
 * updateClipping_ runs on Start, on AddCamera and on every Update, but on Android and iOS it only
 * recomputes after changed_ is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>カメラのクリッピングを行うクラス.</summary>
	public class SysCameraClip : SysSingletonBase<SysCameraClip>
	{
		#region Variables

		//インスペクタ設定
		[SerializeField]
		private float _normalWidth = 640;

		[SerializeField]
		private float _normalHeight = 1136;
	
		[SerializeField]
		private float _minHeight = 960;

		[SerializeField]
		private float _maxHeight = 1136;

		[SerializeField]
		private SysCameraAspect _aspect;

		[SerializeField]
		private bool _isClipEnable;
		
		//クリッピングで計算する値
		private float clipWidth_;
		private float clipHeight_;
		private float screenWidth_;
		private float screenHeight_;
		/// <summary>
		/// bias_x_ and bias_y_ scale screen pixels, and bias_xc_ and bias_yc_ offset them, so the
		/// clipped viewport spans 0..clipWidth_ by 0..clipHeight_.
		/// </summary>
		private float bias_x_;
		private float bias_xc_;
		private float bias_y_;
		private float bias_yc_;

		private float cameraOrthoSize_;

		private bool changed_;

		private Rect clippingRect_;

		//カメラリスト
		private class CameraInfo
		{
			public Camera camera;
			public float orthoSize;
            public SysCameraType cameraType;
		}
		private List<CameraInfo> cameraInfos_ = new List<CameraInfo>();

		// UIRootリスト
		private class UIRootInfo
		{
			public UIRoot uiRoot;
			public float manualHeight;
		}
		private List<UIRootInfo> uiRootInfos_ = new List<UIRootInfo>();

		#endregion

		#region SysCameraClip
		
		/// <summary>クリッピング後の画面のサイズ.</summary>
		public static float Width
		{
			get { return instance != null ? instance._normalWidth : UnityEngine.Screen.width; }
		}
		
		/// <summary>クリッピング後の画面のサイズ.</summary>
		public static float Height
		{
			// The aspect is height over width, so a 640 design width at aspect 1.5 reports 960.
			get { return instance != null ? instance._normalWidth * instance.calcAspect_() : UnityEngine.Screen.height; }
		}
		
		/// <summary>
		/// クリッピング後のViewport矩形を取得する.
		/// </summary>
		public static Rect ClippingRect
		{
			get { return instance != null ? instance.clippingRect_ : new Rect(0, 0, 1, 1); }
		}
		
		/// <summary>
		/// Viewportの設計時サイズに対するクリッピング時のスケールを取得する.
		/// </summary>
		public static float VerticalScale
		{
			// Returns 0 without an instance, where the other properties fall back to screen
			// values.
			get { return instance != null ? instance.getVerticalScale_() : 0; }
		}

		public enum Side
		{
			BottomLeft,
			Left,
			TopLeft,
			Top,
			TopRight,
			Right,
			BottomRight,
			Bottom,
			Center,
		}
		
		/// <summary>画面上の座標（左上原点）</summary>
		public Vector2 ScreenToGUIPos2(Vector2 scrPos, Side side = Side.TopLeft)
		{
			Vector3 pos = ScreenToGUIPos3(new Vector3(scrPos.x, scrPos.y, 0), side);
			return new Vector2(pos.x, pos.y);
		}
		
		/// <summary>画面上の座標（左上原点）</summary>
		public Vector3 ScreenToGUIPos3(Vector3 scrPos, Side side = Side.TopLeft)
		{
			if (side == Side.TopLeft)
			{
				// Unity screen y grows upward, so subtracting clipHeight_ puts the top edge at 0
				// and the bottom at -clipHeight_. The other sides shift the origin the same way;
				// for example, Center gives x from -clipWidth_/2 to clipWidth_/2.
				return new Vector3((scrPos.x * bias_x_) + bias_xc_, (scrPos.y * bias_y_) + bias_yc_ - (clipHeight_), 0);
			}
			
			float x = 0;
			float y = 0;
			if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight)
			{
				x = -clipWidth_;
			}
			else if (side == Side.Top || side == Side.Center || side == Side.Bottom)
			{
				x = -clipWidth_/2;
			}
			if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft)
			{
				y = -clipHeight_;
			}
			else if (side == Side.Left || side == Side.Center || side == Side.Right)
			{
				y = -clipHeight_/2;
			}
			return new Vector3((scrPos.x * bias_x_) + bias_xc_ + x, (scrPos.y * bias_y_) + bias_yc_ + y, 0);
		}

		/// <summary>画面上の移動量.</summary>
		public Vector2 ScreenToGUIVec(Vector2 scrVec)
		{
			return new Vector2(scrVec.x * bias_x_, scrVec.y * bias_y_);
		}

		/// <summary>カメラを登録.</summary>
		public void AddCamera(Camera camera, SysCameraType cameraType)
		{
			// The camera's current orthographic size becomes its baseline, and the recompute runs
			// at once so the new camera is clipped immediately.
			cameraInfos_.Add(new CameraInfo() { camera = camera, orthoSize = camera.orthographicSize, cameraType = cameraType });
			changed_ = true;
			updateClipping_();
		}

		/// <summary>カメラを解除.</summary>
		public void RemoveCamera(Camera camera)
		{
			// Removes every entry for that camera, so a camera registered twice is cleared
			// completely.
			cameraInfos_.RemoveAll(p => p.camera == camera);
		}

		/// <summary>UIRootを登録.</summary>
		public void AddUIRoot(UIRoot uiRoot)
		{
			uiRootInfos_.Add(new UIRootInfo() { uiRoot = uiRoot, manualHeight = uiRoot.manualHeight });
			// There is no immediate recompute here; the next Update applies it.
			changed_ = true;
		}

		/// <summary>UIRootを解除.</summary>
		public void RemoveUIRoot(UIRoot uiRoot)
		{
			uiRootInfos_.RemoveAll(p => p.uiRoot == uiRoot);
		}

		#endregion
		
		#region Standard Member
		
		public void Start()
		{
			changed_ = true;
			updateClipping_();
		}
		
		private void Update()
		{
			updateClipping_();
		}

		private float calcAspect_()
		{
			screenWidth_ = UnityEngine.Screen.width;
			screenHeight_ = UnityEngine.Screen.height;

			// Fixed presets ignore the screen. Auto follows the screen but clamps between
			// _minHeight/_normalWidth and _maxHeight/_normalWidth.
			switch (_aspect)
			{
			case SysCameraAspect.Auto:
				// With the defaults and a 768x1024 screen, 1024/768 = 1.333 clamps up to 960/640 =
				// 1.5.
				return Mathf.Clamp(screenHeight_ / screenWidth_, _minHeight / _normalWidth, _maxHeight / _normalWidth);
			case SysCameraAspect.Aspect_3_4_iPad:
				return 4.0f / 3.0f;
			case SysCameraAspect.Aspect_2_3_iPhone4:
				return 3.0f / 2.0f;
			case SysCameraAspect.Aspect_9_16_iPhone5:
				return 1.775f;
			case SysCameraAspect.Free:
				return screenHeight_ / screenWidth_;
			case SysCameraAspect.None:
				return _normalHeight / _normalWidth;
			default:
				SysDebug.Assert(false);
				return _normalHeight / _normalWidth;
			}
		}

		private float getVerticalScale_()
		{
			return calcAspect_() / (_normalHeight / _normalWidth);
		}

		private void updateClipping_()
		{
			// On mobile the result is cached until changed_ is set; elsewhere it recomputes every
			// frame so window resizes are followed.
			if (Application.platform == RuntimePlatform.Android ||
				Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (!changed_)
				{
					return;
				}
			}
			changed_ = false;

			screenWidth_ = Screen.width;
			screenHeight_ = Screen.height;

			// Restores full-screen viewports, identity biases, and the recorded ortho sizes and
			// manual heights.
			if (!_isClipEnable || _aspect == SysCameraAspect.None)
			{
				bias_x_ = 1;
				bias_xc_ = 0;
				bias_y_ = 1;
				bias_yc_ = 0;
				clipWidth_ = screenWidth_;
				clipHeight_ = screenHeight_;
				foreach (var info in cameraInfos_)
				{
					clippingRect_ = new Rect(0, 0, 1, 1);
					info.camera.rect = clippingRect_;

					info.camera.orthographicSize = info.orthoSize;
				}
				foreach (var info in uiRootInfos_)
				{
					info.uiRoot.manualHeight = (int)info.manualHeight;
				}
				return;
			}

			float aspect = calcAspect_();
			// Continuing the 768x1024 example, 1.5 / (1136/640) is about 0.845, so a recorded
			// ortho size of 5 becomes about 4.23 and a manual height of 1136 becomes 960.
			float verticalScale = aspect / (_normalHeight / _normalWidth);

			foreach (var info in cameraInfos_)
			{
				if (info.cameraType == SysCameraType.Ortho)
				{
					info.camera.orthographicSize = info.orthoSize * verticalScale;
				}
			}
			clipWidth_ = _normalWidth;
			clipHeight_ = _normalWidth * aspect;

			float screenWScl = screenWidth_ / clipWidth_;
			float screenHScl = screenHeight_ / clipHeight_;
	
			// The scale ratios are normalised so the smaller axis is 1, and the tolerance sends
			// near-equal ratios to the pillarbox branch. For example, 768/640 = 1.2 against
			// 1024/960 = 1.067 gives screenWScl 1.125 and screenHScl 1.
			if (screenWScl + 0.0001f >= screenHScl) //CliopingPlane > RealWindow
			{
				screenWScl = screenWScl / screenHScl;
				screenHScl = 1;
			}
			else
			{
				screenHScl = screenHScl / screenWScl;
				screenWScl = 1;
			}
			foreach (var info in uiRootInfos_)
			{
				info.uiRoot.manualHeight = (int)(info.manualHeight * verticalScale + 0.5f);
			}

			// The insets centre the rect: (1.125 - 1) / 1.125 / 2 = 0.0556, giving Rect(0.0556, 0,
			// 0.889, 1).
			float inset_x = (screenWScl - 1) / screenWScl / 2;
			float inset_y = (screenHScl - 1) / screenHScl / 2;
			clippingRect_ = new Rect(inset_x, inset_y, 1.0f - (inset_x * 2), 1.0f - (inset_y * 2));
			foreach (var info in cameraInfos_)
			{
				info.camera.rect = clippingRect_;
			}

			// scl spreads the design width over the full screen width: 640 / 0.889 = 720. That
			// gives bias_x_ = 0.9375 and bias_xc_ = -40, mapping the viewport's left edge at pixel
			// 42.7 to 0 and its right edge at 725.3 to 640.
			float scl = _normalWidth / (1 - (inset_x * 2));
			bias_x_ = scl / screenWidth_;
			bias_xc_ = -scl * inset_x;
			scl = clipHeight_ / (1 - (inset_y * 2));
			bias_y_ = scl / screenHeight_;
			bias_yc_ = -scl * inset_y;
		}

		#endregion
	}
}
