using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// タッチ入力（１本目の指の位置と移動、２本指のピンチ）
	/// Read from the engine's Input once per frame, on first use in that frame. Without touches,
	/// the left mouse button counts as one finger.
	/// </summary>
	public static class SimTouch
	{
		static int frame_ = -1;
		static int touchCount_;
		static int prevTouchCount_;
		static Vector2 touchPosition_;
		static Vector2 prevTouchPosition_;
		static Vector2 touchBeginPosition_;
		static float pinchLength_;
		static float prevPinchLength_;

		/// <summary>
		/// 触れている指の数
		/// </summary>
		public static int touchCount { get { update_(); return touchCount_; } }
		/// <summary>
		/// このフレームで触れ始めた
		/// </summary>
		public static bool isTouchBegin { get { update_(); return touchCount_ > 0 && prevTouchCount_ == 0; } }
		/// <summary>
		/// このフレームで離した
		/// </summary>
		public static bool isTouchEnd { get { update_(); return touchCount_ == 0 && prevTouchCount_ > 0; } }
		/// <summary>
		/// １本目の指の位置（スクリーン座標）
		/// </summary>
		public static Vector2 touchPosition { get { update_(); return touchPosition_; } }
		/// <summary>
		/// 触れ始めた位置
		/// </summary>
		public static Vector2 touchBeginPosition { get { update_(); return touchBeginPosition_; } }
		/// <summary>
		/// 前フレームからの移動量
		/// </summary>
		public static Vector2 touchDistance { get { update_(); return (touchCount_ > 0 && prevTouchCount_ > 0) ? touchPosition_ - prevTouchPosition_ : Vector2.zero; } }
		/// <summary>
		/// ２本指で触れている
		/// </summary>
		public static bool isPinchDetect { get { update_(); return touchCount_ >= 2; } }
		/// <summary>
		/// ２本の指の間の距離（今と前フレーム。２本目が付いたフレームでは同じ値）
		/// </summary>
		public static float pinchLength { get { update_(); return pinchLength_; } }
		public static float prevPinchLength { get { update_(); return prevPinchLength_; } }

		static void update_()
		{
			if (frame_ == Time.frameCount)
			{
				return;
			}
			frame_ = Time.frameCount;

			prevTouchCount_ = touchCount_;
			prevTouchPosition_ = touchPosition_;
			prevPinchLength_ = pinchLength_;

			if (Input.touchCount > 0)
			{
				touchCount_ = Input.touchCount;
				touchPosition_ = Input.GetTouch(0).position;
			}
			else if (Input.GetMouseButton(0))
			{
				touchCount_ = 1;
				touchPosition_ = Input.mousePosition;
			}
			else
			{
				touchCount_ = 0;
			}

			if (touchCount_ > 0 && prevTouchCount_ == 0)
			{
				touchBeginPosition_ = touchPosition_;
				prevTouchPosition_ = touchPosition_;
			}

			if (touchCount_ >= 2)
			{
				pinchLength_ = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				if (prevTouchCount_ < 2)
				{
					prevPinchLength_ = pinchLength_;
				}
			}
			else
			{
				pinchLength_ = 0;
			}
		}
	}
}
