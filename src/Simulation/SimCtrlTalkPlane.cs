/*
 * Shows one character picture plane in the talk scene, created from the prefab under the given
 * parent. cmdLoadTexture loads a texture picked by chara, pause and face numbers. When chara or
 * pause differs from the last loaded set, the load is wrapped in a fade out and a fade in. All
 * fades and tints pass through cmdTweenColor, which blends the texture's color2 over unscaled
 * time. chara_, pause_ and face_ keep the last loaded set, and isChangePause_ compares new
 * requests against it.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimCtrlTalkPlane : SysCommandExecuter
	{
		private const float FadeTime = 0.15f;
		/// <summary>
		/// Filled in by cmdLoadTexture with chara, pause and face; for example 1, 2, 3 gives
		/// ".../chara_001_02_03.png".
		/// </summary>
		private string ResourceName = "Assets/DLC/2DTextures/Talk/chara_{0:000}_{1:00}_{2:00}.png";
		/// <summary>
		/// Seconds elapsed in the running cmdTweenColor, reset to 0 when a tween starts.
		/// </summary>
		private float counter;
		
		private SimUITalkPlane plane_;

		// Parameters
		private int chara_;
		/// <summary>
		/// chara_ stays 0 until a first load completes, and isChangePause_ treats 0 as nothing
		/// loaded.
		/// </summary>
		private int pause_;
		private int face_;

		// working
		private Transform parent_;
		private GameObject prefab_;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimCtrlTalkPlane(Transform parent, GameObject prefab)
		{
			parent_ = parent;
			prefab_ = prefab;
			// The plane is built here, so the properties and commands below can dereference plane_
			// from the start.
			createPlane_();
		}

		/// <summary>
		/// キャラ
		/// </summary>
		public int chara
		{
			get { return chara_; }
		}

		/// <summary>
		/// ポーズ
		/// </summary>
		public int pause
		{
			get { return pause_; }
		}

		/// <summary>
		/// 表情
		/// </summary>
		public int face
		{
			get { return face_; }
		}

		/// <summary>
		/// 深度
		/// </summary>
		public int depth
		{
			get { return plane_.texture.depth;  }
			set { plane_.texture.depth = value; }
		}

		/// <summary>
		/// Planeを作成.
		/// </summary>
		private void createPlane_()
		{
			// Any earlier plane is destroyed first, so one instance owns at most one plane object.
			if (plane_ != null) {
				GameObject.Destroy(plane_.gameObject);
				plane_ = null;
			}
			var go = prefab_.InstantiateAsChild(parent_);
			plane_ = go.GetComponent<SimUITalkPlane>();

			plane_.trsRoot.SetLocalPositionX(10000);
			plane_.transform.SetLocalPositionZ(-2000);
		}

		/// <summary>
		/// モーションを再生する
		/// </summary>
		public void Play(string motion)
		{
			plane_.Play(motion);
		}

		/// <summary>
		/// 再生中かどうか
		/// </summary>
		public bool isPlaying
		{
			get { return plane_.isPlaying; }
		}

		/// <summary>
		/// テクスチャを読み込む
		/// </summary>
		public void cmdLoadTexture()
		{
			// Expects args in the order chara, pause, face, each boxed as int.
			int chara = (int)args[0];
			int pause = (int)args[1];
			int face  = (int)args[2];
			switch (phase) {
			case (0):
				if (plane_ == null) {
					SysDebug.LogError("plane null");
					this.Done();
					break;
				}
				// Fades out first only when a set is already loaded and chara or pause differs; a
				// face-only change swaps the texture with no fade.
				if (isChangePause_(chara, pause, face)) {
					SelfCommand(cmdTweenDisappear);
					++phase;
				} else {
					goto case (1);
				}
				break;

			case (1):
				phase = 1;
				// Setting the file name starts the load; phase 2 then polls isBusy on each call
				// until it finishes.
				plane_.texLoader.filename = ResourceName.FormatString(chara, pause, face);
				goto case (2);
				
			case (2):
				phase = 2;
				if (plane_.texLoader.isBusy) break;
				
				// chara_ and pause_ are not updated until phase 3, so this check gives the same
				// answer as the one in phase 0 and fades back in only if it faded out.
				if (isChangePause_(chara, pause, face)) {
					SelfCommand(cmdTweenAppear);
					++phase;
				} else {
					goto case (3);
				}
				break;

			case (3):
				phase = 3;
				// The new set is stored only after the load and any fades, so the checks above
				// compare against the previous set.
				chara_ = chara;
				pause_ = pause;
				face_ = face;
				this.Done();
				break;
			}
		}

		/// <summary>
		/// 表示する
		/// </summary>
		public void cmdTweenAppear()
		{
			// Only alpha changes; RGB is kept, so an earlier gray or white tint survives the fade.
			var src = plane_.texture.color2;
			var dst = src;
			dst.a = 1;

			SelfCommand(cmdTweenColor, src, dst, FadeTime);
			this.Done();
		}

		/// <summary>
		/// 非表示にする
		/// </summary>
		public void cmdTweenDisappear()
		{
			var src = plane_.texture.color2;
			var dst = src;
			dst.a = 0;

			SelfCommand(cmdTweenColor, src, dst, FadeTime);
			this.Done();
		}

		/// <summary>
		/// 暗くする
		/// </summary>
		public void cmdTweenGray()
		{
			var src = plane_.texture.color2;
			var dst = src;
			// Sets all three colour channels to one fixed value and leaves alpha as it is.
			dst.r = dst.g = dst.b = 0.39215687f;

			SelfCommand(cmdTweenColor, src, dst, FadeTime);
			this.Done();
		}

		/// <summary>
		/// 通常カラーに戻す
		/// </summary>
		public void cmdTweenWhite()
		{
			var src = plane_.texture.color2;
			var dst = src;
			dst.r = dst.g = dst.b = 1;

			SelfCommand(cmdTweenColor, src, dst, FadeTime);
			this.Done();
		}

		/// <summary>
		/// カラーを補間する
		/// </summary>
		public void cmdTweenColor()
		{
			var src   = (Color)args[0];
			var dst   = (Color)args[1];
			var time  = (float)args[2];
			switch (phase) {
			case (0):
				// Equal colours finish at once without touching the texture.
				if (src == dst) {
					this.Done();
					break;
				}
				counter = 0;
				goto case (1);

			case (1):
				phase = 1;
				counter += Time.unscaledDeltaTime;
				// Clamping makes rate end at exactly 1, so the final colour is dst and the
				// equality check below can end the command.
				if (counter >= time) {
					counter = time;
				} 
				// A time of 0 gives rate 1 and jumps straight to dst. For example, time 0.15 and
				// counter 0.05 give rate 0.33, so alpha fading from 0 to 1 is about 0.33.
				var rate = (time != 0) ? counter / time : 1;
				plane_.texture.color2 = new Color(rate * dst.r + (1 - rate) * src.r,
				                                  rate * dst.g + (1 - rate) * src.g,
				                                  rate * dst.b + (1 - rate) * src.b,
				                                  rate * dst.a + (1 - rate) * src.a);
				if (counter == time) {
					this.Done();
				}
				break;
			}
		}

		/// <summary>
		/// ポーズを変更したかどうか
		/// </summary>
		private bool isChangePause_(int chara, int pause, int face)
		{
			// Returns true only when something is loaded and chara or pause differs; the face
			// argument is not compared.
			if (chara_ == 0) return false;
			if (chara_ != chara || pause_ != pause) return true;
			return false;
		}

		/// <summary>
		/// 破棄。
		/// </summary>
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// 解放。
		/// </summary>
		protected void release_()
		{

		}
	}
}
