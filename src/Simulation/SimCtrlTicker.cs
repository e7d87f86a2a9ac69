/*
 * Drives a bottom-anchored ticker strip as a command executer whose commands advance by phase over
 * repeated calls. cmdCreate loads the ticker prefab asynchronously, instantiates it and pushes the
 * cached display flag and text list into it, so both may be set before the instance exists. Update
 * then moves through the text list each time the ticker component raises its change flag.
 * cmdAnimationIn slides the strip up into place. release_ destroys the instance and unloads the
 * prefab, on cmdDestroy or when this object is destroyed.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
// SimCtrlTicker ==============================================================
public class SimCtrlTicker : SysCommandExecuter
{
	/// <summary>
	/// Slide-in length in calls (one step per call) and the Y offset the slide starts from.
	/// </summary>
	const float SPAN = 15.0f;
	const float FROM = -300.0f;

	float counter_ = 0.0f;
	SysResourceRequest resRequest_ = null;

	GameObject goTicker_ = null;
	SimUITicker ticker_ = null;

	bool isDisplay_ = false;
	public bool isDisplay {
		set {
			this.isDisplay_ = value;
			if (this.goTicker_ != null) {
				this.goTicker_.SetActive(this.isDisplay_);
			}
		}
		get {
			return this.isDisplay_;
		}
	}

	string text_ = null;
	public string text {
		set {
			this.text_ = value;
			if (this.ticker_ != null) {
				this.ticker_.text = this.text_;
			}
		}
		get {
			return this.text_;
		}
	}

	private int textNum_ = 0;
	private bool lock_ = false;
	private string[] texts_ = new string[0];
	public string[] texts {
		set {
			// While Lock is set, assignments are ignored and the current list and index are kept.
			if (!this.lock_){
				this.texts_ = value;
				this.textNum_ = 0;

				// An empty list is replaced by two single spaces, so the [0] access below and the
				// wrap in Update always have an entry.
				if (this.texts_.Length == 0) {
					this.texts_ = new string[] {" ", " "};
				}

				if (this.ticker_ != null) {
					this.ticker_.text = this.texts_[0];
				}
			}
		}
		get {
			return this.texts_;
		}
	}

	public bool Lock{
		set {
			lock_ = value;
		}
	}

	public void Setup(int tickerId) {
		SimJsonTickerBaseData jsonData = SimBaseDataUtil.GetTickerBaseData(tickerId);
		if (jsonData != null) {
			this.texts = jsonData.tickers;
		}
	}

	// コマンド.生成 ---------------------------------------------------
	public void cmdCreate() {
		// Phase 0 completes at once if a ticker already exists; otherwise phase 1 polls the async
		// load on each call until it is done.
		switch (this.phase) {
		case 0:
			if (this.ticker_ != null) {
				Done(null);
				break;
			}

			// メニューリソースの取得
			this.resRequest_ = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Top/SimMainTicker.prefab", SysResourceLoadType.Async);
			this.phase++;
			break;

		case 1:
			if (!this.resRequest_.isDone) {
				break;
			}

			// 生成
			this.goTicker_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Bottom, this.resRequest_.prefab);
			this.ticker_ = this.goTicker_.GetComponent<SimUITicker>();

			// Property
			this.isDisplay = this.isDisplay_;
			this.texts = this.texts_;

			this.Done(null);
			break;
		}
		return;
	}

	// コマンド.破棄 ---------------------------------------------------
	public void cmdDestroy() {
		this.release_();
		this.Done(null);
	}
	
	// コマンド.アニメーション登場 ---------------------------------------------------
	public void cmdAnimationIn() {
		// Reads the ticker before any phase check, so cmdCreate must have finished first.
		GameObject goRoot = this.ticker_.inAnimation.gameObject;
		
		switch (this.phase) {
		case 0:
			if (!this.isDisplay) {
				this.isDisplay = true;
			}
			
			this.counter_ = 0.0f;
			goto case 1;
		case 1:
			this.phase = 1;
			
			// The counter rises by one per call up to SPAN; e.g. at 5 the Y is -300 * 10 / 15 =
			// -200, and it reaches 0 at 15.
			this.counter_ = Mathf.Clamp(this.counter_ + 1.0f, 0.0f, SPAN);
			goRoot.transform.SetLocalPositionY(FROM * (SPAN - this.counter_) / SPAN);
			if (this.counter_ >= SPAN) {
				this.Done(null);
			}
			break;
		}
	}

	// 更新.
	public override void Update() {
		if (this.ticker_ == null) {
			return;
		}

		if (this.texts_.Length == 0) {
			return;
		}

		// The ticker sets change after it finishes a scroll; the index wraps, e.g. with 3 texts it
		// goes from 2 back to 0, and clearing the flag consumes the signal.
		if (this.ticker_.change) {
			this.textNum_ += 1;
			if (this.textNum_ >= this.texts_.Length) {
				this.textNum_ = 0;
			}

			this.ticker_.text = this.texts_[this.textNum_];
			this.ticker_.change = false;
		}
	}

	// 破棄された時. ------------------------------------------
	override protected void OnDestroy() {
		this.release_();
		base.OnDestroy();
	}

	// 解放.
	private void release_() {
		if (this.goTicker_ != null) {
			Destroy(this.goTicker_);
			this.goTicker_ = null;
		}

		this.ticker_ = null;

		if (this.resRequest_ != null) {
			this.resRequest_.UnloadAsset();
			this.resRequest_ = null;
		}
	}
}
} // namespace Simulation
