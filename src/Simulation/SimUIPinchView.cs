/*
 * Turns touch drags, and two-finger pinches when enablePinch is set, into a position and scale for
 * this object and any registered follower transforms. Each Update either runs updateTouch_, or,
 * while touch is off or guarded, lets initialize_ reread state from the transform; updateScroll_
 * then writes the result back. Position is kept as scrollAmount_, an offset from viewRect's
 * top-left corner. updateCurrentPosition_ snaps or springs it back when the scaled scrollRect
 * leaves viewRect. After a fast drag ends, an averaged velocity keeps the content coasting for up
 * to scrollBreakTime.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// SimUIのパネル
	/// 
	///	Scrollヘルパーを調整し、より汎用的にしたもの
	/// </summary>
	public class SimUIPinchView : MonoBehaviour 
	{
		public float 			scrollBreakTime 		= 0.4f;		//スクロール解除
		public float			scrollBreakMomentum		= 0.8f;		//スクロール解除中の加速度
		public float			scrollBreakSoftage		= 0.75f;	//スクロール解除中の加速度

		public Rect				touchRect;			//タッチ感知範囲
		public Rect				viewRect; 			//viewRect / スクロールrectサイズ内で動く
		public Rect				scrollRect; 		//スクロールrectサイズ

		public bool 			touchable				= true;					//タッチ操作可能にするか
		public Vector3			positionInitialize		= new Vector3(0,0,0);	//初期化時の初期表示位置指定
		public Vector3			scaleInitialize			= new Vector3(1,1,1);	//初期化時の初期表示拡大率指定
		public Vector3			scaleMin				= new Vector3(0.3125f, 0.3125f, 1);		//最小倍率
		public Vector3			scaleMax				= new Vector3(1,1,1);	//最大倍率

		public float 			springStrength			= 10f;			//スクロール時の跳返り値
		public bool				enablePinch				= false;		//ピンチ処理有効
		public bool				isSpringTop				= true;			//上限で跳返り
		public bool				isSpringBottom			= true;			//下限で跳返り
		public bool				isSpringLeft			= false;		//左限で跳返り
		public bool				isSpringRight			= false;		//右限で跳返り
		public float			springBiasBase			= 0.4f;			//跳返りゲタ値
		public float			springMoveableRate		= 120.0f;		//跳返り動く範囲率て値

		private bool			touchLeftCorner_		= false;		//タッチ左限判定用
		private bool			touchTopCorner_			= false;		//タッチ上限判定用
		private bool			touchRightCorner_		= false;		//タッチ右限判定用
		private bool			touchBottomCorner_		= false;		//タッチ下限判定用

		private Vector3			scrollAmount_;					//スクロール総量
		private Vector3			currentPosition_;				//現在座標
		private Vector3 		localScale_;					//現在スケール
		private Vector3 		velocity_;						//速度ベクトル
		private float			breakTime_;						//スクロールブレーキ時間
		private Vector3			velocityAverage_;				//速度の平均ベクトル
		private int				velocityAverageNum_		= 6;	//速度の平均数

		private bool 			isMove_					= false;		//動いているか
		private bool 			isOutRange_				= false;		//範囲超えてるか
		private bool 			isScrolling_			= false;		//スクロール中であるか
		public bool isScrolling { get { return isScrolling_; } }
		public bool isMove { get { return isMove_; } }
		
		/// <summary>
		/// Set in Awake and cleared on the first frame with no touches, so a touch already held
		/// when the view appears is ignored until every finger lifts.
		/// </summary>
		private bool 			firstGuard_				= false;							// 初回だけは "パネルが横切る" のを防ぐガード

		private List<Transform> transforms_				= new List<Transform>();
		
		public bool touchLeftCorner		{ get { return touchLeftCorner_; } }			//タッチ左限判定
		public bool touchTopCorner 		{ get { return touchTopCorner_; } }				//タッチ上限判定
		public bool touchRightCorner 	{ get { return touchRightCorner_; } }			//タッチ右限判定
		public bool touchBottomCorner 	{ get { return touchBottomCorner_; } }			//タッチ下限判定

		public void ZoomScale(Vector3 center, float newScale)
		{
			// rate scales the distance from center so the point under center stays put; e.g. going
			// from scale 1 to 0.5 about center (100,0) moves position (0,0) to (50,0). Only x is
			// checked against the limits, and a clamped result takes the whole limit vector, z
			// included.
			float rate = newScale / localScale_.x;
			Vector3 vScale = new Vector3(newScale, newScale, localScale_.z);
			if(vScale.x < scaleMin.x) {
				vScale = scaleMin;	//ロック
				rate = scaleMin.x / localScale_.x;
			}
			if(vScale.x > scaleMax.x) {
				vScale = scaleMax;	//ロック
				rate = scaleMax.x / localScale_.x;
			}
			var vPos = (localPosition-center) * rate + center;
			localScale = vScale;
			localPosition = vPos;
		}
		public void AddFollowTransform(Transform t)
		{
			transforms_.Add(t);
		}
		public void RemoveFollowTransform(Transform t)
		{
			transforms_.Remove(t);
		}
		/// <summary>
		/// Gets or sets the current position.
		/// </summary>
		/// <value>The current position of GUI.</value>
		public Vector3 currentPosition
		{
			get
			{
				return currentPosition_;
			}
			set
			{
				// Stores the value as scrollAmount_ and writes it to the transform now; the getter
				// keeps returning currentPosition_ until updateCurrentPosition_ or initialize_
				// refreshes it.
				localPosition = value;

				// 外部指定の場合はここで強制
				transform.localPosition = localPosition;
			}
		}
		/// <summary>
		/// Gets or sets the current scale.
		/// </summary>
		/// <value>The current scale of GUI.</value>
		public Vector3 currentScale
		{
			get {
				return localScale;
			}
			set {
				localScale = value;

				// 外部指定の場合はここで強制
				transform.localScale = localScale;
			}
		}


		/// <summary>
		/// Converts between a position and scrollAmount_, the offset from viewRect's xMin and yMax;
		/// e.g. with xMin -320 and yMax 480, position (-300,400) is stored as (20,-80). z passes
		/// through unchanged.
		/// </summary>
		private Vector3 localPosition
		{
			get {
				return new Vector3(viewRect.xMin + scrollAmount_.x, viewRect.yMax + scrollAmount_.y, scrollAmount_.z);
			}
			set {
				scrollAmount_ = new Vector3(value.x - viewRect.xMin, value.y - viewRect.yMax, value.z);
			}
		}
		private Vector3 localScale
		{
			get {
				return localScale_;
			}
			set {
				localScale_ = value;
			}
		}
		#region functions
		void Awake()
		{	
			localPosition = positionInitialize;
			localScale = scaleInitialize;
			currentPosition = localPosition;

			firstGuard_ = true;
		}
		void Update()
		{
			if (SimTouch.touchCount == 0)
			{
				firstGuard_ = false;
			}
			if(touchable && !firstGuard_)
			{
				updateTouch_();
			}
			else
			{
				initialize_();
			}
			
			updateScroll_();
		}
		//初期化
		public void initialize_()
		{
			//初期位置で固定
			localPosition = transform.localPosition;
			localScale = transform.localScale;
			currentPosition_ = transform.localPosition;
			
			//スクロールリセットなど
			isScrolling_ = false;
			isOutRange_ = false;
			isMove_ = false;
			velocity_ = velocityAverage_ = new Vector3(0,0,0);
			velocityAverage_ = Vector3.zero;
			breakTime_ = 0;
		}
		//タッチ操作処理
		public void updateTouch_()
		{
			// deltaTime is floored at 1/120 s so a very short frame can't inflate the drag
			// velocity that is divided by it.
			float deltaTime = Time.deltaTime;
			//フレームレートを60FPS前提にする補正
			if(deltaTime < 1f/(60.0f*2f))
				deltaTime = 1f/(60.0f*2f);
			
			//タッチ開始地点が今回の移動可能範囲内の場合のみ動かす
			if(SimTouch.isTouchBegin)
			{
				// Tested once per touch: a touch that began outside touchRect is treated as no
				// touch for its whole length, so coasting or spring-back carries on under it.
				Vector2 touchPos = SysSingletonBase<DRAROTEC.SysCameraClip>.instance.ScreenToGUIPos2(SimTouch.touchBeginPosition, DRAROTEC.SysCameraClip.Side.TopLeft);
				isOutRange_ = !touchRect.Contains(touchPos);
			}
			
			if(SimTouch.touchCount == 0 || isOutRange_)
			{
				//今までのタッチを上回った最後のフレーム・またはタッチしていない現フレーム
				if(isMove_)
				{
					// On the frame a drag ends, an average velocity whose squared length is at
					// least 6 starts coasting, otherwise movement stops; an axis under 0.1 of the
					// normalized direction is zeroed so a nearly straight flick doesn't drift
					// sideways.
					isMove_ = false;
					
					//早かったら、加速を継続させる
					if(velocityAverage_.sqrMagnitude >= 6f)
					{
						Vector3 tmpVelocity = velocityAverage_.normalized;
						//移動少量の場合は片方へれるため、抑止調整する
						//余りにも時間かかって落ち着く感じでも0にする
						if(Mathf.Abs(tmpVelocity.x) < 0.1f){
							velocityAverage_.x = 0;
						}
						if(Mathf.Abs(tmpVelocity.y) < 0.1f){
							velocityAverage_.y = 0;
						}
						
						breakTime_ = scrollBreakTime;
						isScrolling_ = true;
					}
					else
					{
						velocity_ = Vector3.zero;
						velocityAverage_ = Vector3.zero;
					}
					// currentPosition_ is the displayed position including any rubber-band bias,
					// so spring-back after release starts where the content is shown.
					localPosition = currentPosition_; // スピードを0にしたら意味もなく跳ね返る
				}
				
				//タッチ終わったら、また範囲外処理はクリア
				if(SimTouch.touchCount == 0)
				{
					isOutRange_ = false;
				}
				
				// 自動スクロール
				if(isScrolling_)
				{
					// With the defaults 0.4, 0.75 and 0.8 the ratio (breakTime_+0.75)/0.4 never
					// drops below 1.875, so the countdown runs at plain deltaTime and velocity
					// falls linearly to zero over 0.4 s; a slower tail appears only when
					// scrollBreakSoftage is below scrollBreakTime.
					breakTime_ -= deltaTime * Mathf.Pow(Mathf.Min((breakTime_ + scrollBreakSoftage)/ scrollBreakTime, 1), scrollBreakMomentum);
					if(breakTime_<= 0)
					{
						isScrolling_ = false;
						velocity_ = Vector3.zero;
						velocityAverage_ = Vector3.zero;
					}
					else{
						velocity_ = velocityAverage_ * (breakTime_ / scrollBreakTime);
					}
				}
				
			}
			else
			{
				//タッチ中にみ移動先計算する
				isScrolling_ = false;
				//動きを決めておく
				velocity_ = SysSingletonBase<DRAROTEC.SysCameraClip>.instance.ScreenToGUIVec(SimTouch.touchDistance) / deltaTime;
				Vector3 d = SysSingletonBase<DRAROTEC.SysCameraClip>.instance.ScreenToGUIVec(SimTouch.touchPosition - SimTouch.touchBeginPosition);
				// Once the threshold is passed and isMove_ is set, every later frame of the same
				// touch moves the content, however small.
				if(!isMove_ && d.sqrMagnitude < 144f/* = 12px^2 */)
				{	//12px以下の移動は動いていないものとして処理する
					velocity_ = Vector3.zero;
				}
				else
				{
					isMove_ = true;
				}
				
				//ピンチ処理		//ピンチ同士の距離を取得して、ズーム率を算出できる
				if(SimTouch.isPinchDetect && enablePinch)
				{
					Vector2 touchPos2 = SysSingletonBase<DRAROTEC.SysCameraClip>.instance.ScreenToGUIPos2(SimTouch.touchPosition, DRAROTEC.SysCameraClip.Side.TopLeft);
					Vector3 touchPos3 = new Vector3(touchPos2.x, touchPos2.y, 0);
					float rate = 1;
					// rate is this frame's pinch length over the last one; a previous length under
					// 1 keeps rate at 1. E.g. 200 after 100 doubles the scale about the touch
					// point, within scaleMax.
					if(SimTouch.prevPinchLength >= 1)
						rate = Mathf.Abs(SimTouch.pinchLength / SimTouch.prevPinchLength);
					ZoomScale(touchPos3, localScale.x * rate);
				}
			}
			
			//最終的なスクロール量を決める
			scrollAmount_ += velocity_ * deltaTime;
			updateCurrentPosition_(scrollAmount_, ref velocity_, deltaTime);
			//平均移動速度を出しておく
			if(velocityAverage_ == Vector3.zero) {
				// An all-zero average takes this frame's velocity outright; otherwise the new
				// velocity is weighted 1/velocityAverageNum_, so with the default 6 an average of
				// (60,0) and a velocity of (0,0) give (50,0).
				velocityAverage_ = velocity_;
			}else{
				velocityAverage_ = (velocityAverage_ * (velocityAverageNum_ - 1) + velocity_)/velocityAverageNum_;
			}
		}
		//スクロール処理
		public void updateScroll_()
		{
			//ドラッグ操作
			transform.localScale = new Vector3(currentScale.x, currentScale.y, transform.localScale.z);
			transform.localPosition = new Vector3(currentPosition.x, currentPosition.y, transform.localPosition.z);
			foreach(var t in transforms_)
			{
				t.localScale = new Vector3(currentScale.x, currentScale.y, t.localScale.z);
				t.localPosition = new Vector3(currentPosition.x, currentPosition.y, t.localPosition.z);
			}

		}

		//対象外範囲はしょうがないので物理演算っぽく跳ね返す
		public void updateCurrentPosition_(Vector3 scrollAmount, ref Vector3 velocity_, float deltaTime)
		{
			// Content edges are scrollRect scaled by localScale_ plus localPosition, computed once
			// before any correction. For a side inside viewRect, move is the offset that puts that
			// edge on viewRect's edge. Without spring on that side the offset snaps to move and
			// that axis's velocity is zeroed. When not dragging, each frame removes springStrength
			// times deltaTime of the overshoot, about a sixth at 10 and 60 FPS. While dragging,
			// only the displayed currentPosition_ gets a rubber-band value from GetSpringBias.
			// Right and bottom run after left and top and act on their result.
			currentPosition_ = localPosition;
			
			// 左
			float left = scrollRect.x * localScale_.x + localPosition.x;
			float right = (scrollRect.x + scrollRect.width) * localScale_.x + localPosition.x;
			float top = (scrollRect.y + scrollRect.height) * localScale_.y + localPosition.y;
			float bottom = scrollRect.y * localScale_.y + localPosition.y;
			if(left > viewRect.x)
			{
				float move = viewRect.x - scrollRect.x*localScale_.x;
				if(!isSpringLeft)
				{
					scrollAmount_.x -= (localPosition.x - move);
					velocity_.x = 0;
					currentPosition_ = localPosition;
				}
				
				if(!isMove_)
				{
					scrollAmount_.x -= (localPosition.x - move) * springStrength * deltaTime;
					velocity_.x *= 1 - 0.2f*deltaTime;
					currentPosition_ = localPosition;
				}
				else
				{
					currentPosition_.x = move + GetSpringBias(localPosition.x - move);
				}
			}
			// True when the content's left edge is no more than 1 unit left of viewRect's left
			// edge, i.e. scrolled to that limit; the other three flags use the same tolerance.
			touchLeftCorner_ = (left - viewRect.x) >= -1f;
			// 右
			if(right < viewRect.x + viewRect.width)
			{
				float move = viewRect.x + viewRect.width - (scrollRect.x + scrollRect.width)*localScale_.x;
				if(!isSpringRight)
				{
					scrollAmount_.x -= (localPosition.x - move);
					velocity_.x = 0;
					currentPosition_ = localPosition;
				}
				else if(!isMove_)
				{
					scrollAmount_.x -= (localPosition.x - move) * springStrength * deltaTime;
					velocity_.x *= 1 - 0.2f*deltaTime;
					currentPosition_ = localPosition;
				}
				else
				{
					currentPosition_.x = move + GetSpringBias(localPosition.x - move);
				}
			}
			touchRightCorner_ = (viewRect.x + viewRect.width - right) >= -1f;
			// 上
			if(top < viewRect.y + viewRect.height)
			{
				float move = viewRect.y + viewRect.height - (scrollRect.y + scrollRect.height)*localScale_.y;
				if(!isSpringTop)
				{
					scrollAmount_.y -= (localPosition.y - move);
					velocity_.y = 0;
					currentPosition_ = localPosition;
				}
				
				if(!isMove_)
				{
					scrollAmount_.y -= (localPosition.y - move) * springStrength * deltaTime;
					velocity_.y *= 1 - 0.2f*deltaTime;
					currentPosition_ = localPosition;
				}
				else
				{
					currentPosition_.y = move + GetSpringBias(localPosition.y - move);
				}
			}
			touchTopCorner_ = (viewRect.y + viewRect.height - top) >= -1f;
			// 下
			if(bottom > viewRect.y)
			{
				float move = viewRect.y - scrollRect.y*localScale_.y;
				if(!isSpringBottom)
				{
					scrollAmount_.y -= (localPosition.y - move);
					velocity_.y = 0;
					currentPosition_ = localPosition;
				}
				
				if(!isMove_)
				{
					scrollAmount_.y -= (localPosition.y - move) * springStrength * deltaTime;
					velocity_.y *= 1 - 0.2f*deltaTime;
					currentPosition_ = localPosition;
				}
				else
				{
					currentPosition_.y = move + GetSpringBias(localPosition.y - move);
				}
			}
			touchBottomCorner_ = (bottom - viewRect.y) >= -1f;
		}
		//跳返りのゲタ値
		public float GetSpringBias(float dist) 
		{
			// alpha, the square of atan(|dist|/springMoveableRate)/1.57, grows from 0 and shifts
			// weight from a linear springBiasBase*dist toward springMoveableRate. With defaults,
			// dist 120 gives alpha 0.25 and bias 0.75*48 + 0.25*120 = 66, so long pulls move the
			// content far less than the finger.
			float alpha = Mathf.Atan(Mathf.Abs(dist)/springMoveableRate)/1.57f;
			alpha *= alpha;
			//一定以上引っ張ると、最大跳ね返り幅で限界がある
			float bias = (1 - alpha) * springBiasBase * dist + alpha * springMoveableRate * (dist < 0 ? -1 : 1);
			return bias;
		}
		
		/// <summary>
		/// Same edge test as updateCurrentPosition_, on a given position and scale and with no
		/// spring: any side inside viewRect snaps postion to the limit, and when both sides of an
		/// axis fail, the right or bottom result wins.
		/// </summary>
		public void TrimPosition(ref Vector3 postion, Vector3 scale)
		{
			//強制的に、見切れた場合は見える位置に補正する
			float left = scrollRect.x * scale.x + postion.x;
			float right = (scrollRect.x + scrollRect.width) * scale.x + postion.x;
			float top = (scrollRect.y + scrollRect.height) * scale.y + postion.y;
			float bottom = scrollRect.y * scale.y + postion.y;
			// 左
			if(left > viewRect.x)
			{
				float move = viewRect.x - scrollRect.x*scale.x;
				postion.x = move;
			}
			// 右
			if(right < viewRect.x + viewRect.width)
			{
				float move = viewRect.x + viewRect.width - (scrollRect.x + scrollRect.width)*scale.x;
				postion.x = move;
			}
			// 上
			if(top < viewRect.y + viewRect.height)
			{
				float move = viewRect.y + viewRect.height - (scrollRect.y + scrollRect.height)*scale.y;
				postion.y = move;
			}
			// 下
			if(bottom > viewRect.y)
			{
				float move = viewRect.y - scrollRect.y*scale.y;
				postion.y = move;
			}
		}
		#endregion
	}
}
