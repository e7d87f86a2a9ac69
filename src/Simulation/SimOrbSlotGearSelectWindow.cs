/*
 * Lets the player pick one owned gear item for the orb slot screens. OnInitialize loads the saved
 * sort settings, applies the tab given to the constructor, and starts an equipment request when no
 * equipment data is cached. cmdCreate waits for that request, stores its result in
 * SimParamManager.jsonEquipDatas, creates the view and sorts the list. cmdInput registers the
 * icon, tab and sort callbacks and polls for a result: a tap opens the orb slot detail window, a
 * long press opens the gear detail window, and the sort button runs a sort dialog sequence. On
 * release, the new marks are cleared and a request is sent when any gear had one.
 */
using System;
using UnityEngine;
//////////////////////////////////////////////////////////////////////
//
//	Simulation.SimOrbSlotGearSelectWindow
//
//////////////////////////////////////////////////////////////////////
namespace Simulation {
	// --------------------------------------------------------------------

	/// <summary>
	/// 決定撃 付加する装備選択 ウィンドウ クラス
	/// </summary>
	public class SimOrbSlotGearSelectWindow : SimWindowBase {
		/// <summary>
		/// 装備表示ビュー
		/// </summary>
		private SimEquipGearSelectViewFast view_ = null;

		/// <summary>
		/// ウィンドウの入力結果
		/// </summary>
		private SimWindowInputResult inputResult_ = null;

		/// <summary>
		/// ソートダイアログ
		/// </summary>
		private SimSeqSortDialog sortDialog_ = null;

		/// <summary>
		/// ソート基条件
		/// </summary>
		private SimSortInfo sortInfo_;

		/// <summary>
		/// 選択タブ
		/// </summary>
		private int selectedTab_;

		/// <summary>
		/// 武具リスト
		/// </summary>
		private SimSeqHttpRequestGetEquipData equipData_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimOrbSlotGearSelectWindow(int type) : base() {
			// The constructor argument becomes the initial tab; bookmark stays false until an icon
			// is tapped.
			this.selectedTab_ = type;
			this.bookmark = false;
		}

		// --------------------------------------------------------------------

		public override SimViewBase OnInitialize() {
			// The sort settings are loaded per occasion, and the tab passed to the constructor
			// then overrides the saved one.
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbSlotGearSelect);

			// 選択タブのを指定
			sortInfo_.selectedTab = selectedTab_;

			this.menuTitle = DRAROTEC.SysTextData.GetText("equip_slot_grow_select");

			// 所持しているが実装されていなければ取ってくる
			if (SimParamManager.jsonEquipDatas == null) {
				// This request is polled in cmdCreate phase 0; when the cache already exists,
				// equipData_ stays null and that phase passes at once.
				this.equipData_ = new SimSeqHttpRequestGetEquipData();
			}

			// 引数は使用していない
			view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.EquipMoncoreView);
			return view_;
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// コマンドの作成
		/// </summary>
		public override void cmdCreate() {
			switch (this.phase) {
				case 0:
					// 装備リスト取得シーケンスがあったら
					if (equipData_ != null) {
						// 終わっていなかった場合は次フレームに動かす
						if (!equipData_.request.isDone) {
							break;
                        }
						// 終わっていたら結果を保存
						SimParamManager.jsonEquipDatas = equipData_.jsonResult;
						equipData_ = null;
					}

					this.phase++;
					break;

				case 1:
					this.WaitCommand(view_, view_.cmdCreate);
					this.phase++;
					break;

				case 2:
					// The icon handler is registered before Sort, so the icons built by the sort
					// pass through onSetupIcon_.
					view_.onSetupIcon += onSetupIcon_;
					view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true, null, null);

					// チュートリアルなら下スクロール禁止
					if (SimTutorialUtil.IsOptionTutorial(125)) {
						// While this tutorial check is true, the list cannot be scrolled.
						view_.iconGallery.simScrollView.scrollView.enableScroll = false;
					}

					this.Done();
					break;
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// 入力の受付
		/// </summary>
		public override void cmdInput() {
			switch (this.phase) {
				// 開始
				case 0:
					this.phase = 0;
					this.inputResult_ = null;
					this.sortDialog_ = null;
					// isOrbCreate is set false each time input starts, including after a sort
					// dialog returns with no result.
					SimParamManager.isOrbCreate = false;

					// In the tutorial no callbacks are registered; the window finishes at once and
					// opens a tutorial dialog that gets the scroll view.
					if (SimTutorialUtil.IsOptionTutorial(125)) {
						this.inputResult_ = new SimWindowInputResult();
						this.inputResult_.changeType = SimWindowChangeType.Open;
						this.inputResult_.nextWindow = new SimTutorialDialogWindow(125, this.view_.iconGallery.simScrollView.scrollView) as SimWindowBase;
						this.Done(this.inputResult_);
						break;
					}

					this.addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					this.phase++;
					break;

				// 入力の受付
				case 1:
					// A sort dialog created by the sort button takes priority over other input in
					// this call.
					if (this.sortDialog_ != null) {
						goto case 100;
					}

					// inputResult_ is set by the tap and long-press handlers, or else read from
					// SimUIManager.inputResult each call.
					if (this.inputResult_ == null) {
						this.inputResult_ = SimUIManager.inputResult;
						if (this.inputResult_ == null) {
							break;
						}
					}

					this.removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					this.Done(this.inputResult_);
					break;

				// シーケンスの終了待ち
				case 100:
					this.phase = 100;
					this.removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					// Input is turned off while the sort dialog runs as its own sequence.
					this.WaitSequence(this.sortDialog_);
					this.phase++;
					break;

				case 101:
					// The dialog is released in both cases; with no result, phase 0 registers the
					// callbacks again and input resumes.
					this.inputResult_ = this.lastRequest.result as SimWindowInputResult;
					this.DestroySortDialog();
					if (this.inputResult_ != null) {
						this.Done(this.inputResult_);
						break;
					}
					goto case 0;
			}
		}

		// --------------------------------------------------------------------
		/// <summary>
		/// ウィンドウが再度表示されたときの処理
		/// </summary>
		public override void cmdShow() {

			// 入力の戻り値から遷移元を取得
			SimWindowChangeType changeType = (SimWindowChangeType)((int)this.args[0]);
			if (changeType == SimWindowChangeType.Back || changeType == SimWindowChangeType.Bookmark) {
				// 装備の詳細画面からの戻りならば開いた時と同じ条件でソートさせる
				view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true, null, null);
			}

			SimUIManager.ticker.Setup(10118);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// ウィンドウ閉時の処理
		/// </summary>
		public override void cmdRelease() {
			SimSeqHttpRequestGearIsNewOff req = null;
			bool flg = false;
			// Every gear with a new mark is cleared locally, and flg records whether any was, so
			// the request is sent only when at least one changed.
			foreach (var i in SimParamManager.jsonEquipDatas.gear) {
				// NEWを消すシーケンスへ
				if (i.isNew) {
					flg = true;
					i.isNew = false;
				}
			}
			if (flg) {
				req	= new SimSeqHttpRequestGearIsNewOff();
			}

			if (req != null) {
				this.WaitSequence(req);
			}

			// The dialog is unsubscribed here too, for the case where the window closes while it
			// is open.
			this.DestroySortDialog();
			this.Done();
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// コールバック関数登録
		/// </summary>
		private void addCallback_() {
			view_.buttonSort.button.onPressOn += this.OnPressSortButton;
			view_.iconGallery.onClickWithoutDim += this.OnPressIcon;
			view_.iconGallery.onLongTap += this.OnLongPressIcon;
			// Every tab button shares one handler, which tells the tabs apart by the button index
			// it receives.
			foreach (var i in view_.tabGear.tabButton) {
				i.button.onPressOn += this.OnPressTab;
			}
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// コールバック関数登録
		/// </summary>
		private void removeCallback_() {
			view_.buttonSort.button.onPressOn -= this.OnPressSortButton;
			view_.iconGallery.onClickWithoutDim -= this.OnPressIcon;
			view_.iconGallery.onLongTap -= this.OnLongPressIcon;
			foreach (var i in view_.tabGear.tabButton) {
				i.button.onPressOn -= this.OnPressTab;
			}
		}

		/// <summary>
		/// ソートボタン押下時処理
		/// </summary>
		private void OnPressSortButton(int buttonNo) {
			this.CreateSortDialog();
		}

		// --------------------------------------------------------------------

		// ソートダイアログの作成
		private void CreateSortDialog() {
			// Only one dialog exists at a time; pressing sort again while it is open does nothing.
			if (this.sortDialog_ != null) {
				return;
			}

			this.sortDialog_ = new SimSeqSortDialog(this.sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
			this.sortDialog_.OnSortInfoChange += this.onSortInfoChange_;
			// The dialog tracks the gallery count while it is alive; DestroySortDialog undoes both
			// subscriptions made here.
			view_.OnIconGalleryNumChange += this.sortDialog_.SetIconGalleryNum;
		}

		// --------------------------------------------------------------------

		// ソートダイアログの破棄
		private void DestroySortDialog() {
			if (this.sortDialog_ == null) {
				return;
			}

			this.sortDialog_.OnSortInfoChange -= this.onSortInfoChange_;
			view_.OnIconGalleryNumChange -= this.sortDialog_.SetIconGalleryNum;
			this.sortDialog_ = null;
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// ソート更新
		/// </summary>
		private void onSortInfoChange_(SimSortInfo sortInfo) {
			// The new settings are kept, so later re-sorts in cmdShow and OnPressTab use them.
			this.sortInfo_ = sortInfo;
			this.view_.Sort(SimParamManager.jsonEquipDatas.gear, this.sortInfo_, true, null, null);
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// タップイベント
		/// </summary>
		private void OnPressIcon(int buttonNo) {
			// 範囲外
			if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo) {
				return;
			}

			this.inputResult_ = new SimWindowInputResult();
			this.inputResult_.changeType = SimWindowChangeType.Next;
			// The weapon id comes from the first hunter of the first deck.
			this.inputResult_.nextWindow = new Simulation.SimOrbSlotStrGearDetailWindow(SimParamManager.jsonEquipDatas.gear[buttonNo], SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, SimParamManager.jsonPlayerData.hunter.gender);

			// ブックマークする
			bookmark = true;
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// タップイベント
		/// </summary>
		private void OnLongPressIcon(int buttonNo) {
			// 範囲外
			if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo) {
				return;
			}

			this.inputResult_ = new SimWindowInputResult();
			this.inputResult_.changeType = SimWindowChangeType.Next;
			// A long press opens the general gear detail window for the same item, also passing
			// its uniqueId.
			this.inputResult_.nextWindow = new Simulation.SimGearDetailWindow(SimParamManager.jsonEquipDatas.gear[buttonNo], SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, SimParamManager.jsonPlayerData.hunter.gender, SimParamManager.jsonEquipDatas.gear[buttonNo].uniqueId, false, -1);
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// タブ押し
		/// </summary>
		private void OnPressTab(int buttonNo) {

			// Button indexes 0 to 4 map to the stored tab value; any other index returns without
			// re-sorting.
			switch (buttonNo) {
				case 0: sortInfo_.selectedTab = 0; break;
				case 1: sortInfo_.selectedTab = 110; break;
				case 2: sortInfo_.selectedTab = 101; break;
				case 3: sortInfo_.selectedTab = 102; break;
				case 4: sortInfo_.selectedTab = 103; break;
				default: return;
			}

			view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true, null, null);
		}

		// --------------------------------------------------------------------

		/// <summary>
		/// 武具入れ替わったとき処理(実質装備透過の処理)
		/// </summary>
		private void onSetupIcon_(int num, SimUICommonIcon icon) {
			// Every icon is set undimmed, so no gear in the list is shown dimmed.
			bool isDim = false;

			icon.gearIcon.button.isDim = isDim;
		}
	}
	// --------------------------------------------------------------------
} // namespace Simulation

// --------------------------------------------------------------------
// EOF
