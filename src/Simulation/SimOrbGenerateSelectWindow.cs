/*
 * Runs the orb crafting list screen. On open it fetches equipment and item data only if the shared
 * caches are empty, clears the delivery parameters and the crafted flag, and builds the icon view.
 * cmdCreate waits on the fetches, then the view, then wires icon setup and sorts. cmdInput runs a
 * phase machine that polls for taps: a cell opens SimOrbGenerateWindow, a long press opens a
 * profile dialog, and the sort button hands control to a sort dialog. Every re-sort projects
 * SimParamManager.jsonEquipDatas.orbRecipe into icon data. On return after a successful craft it
 * re-sorts before taking input again.
 */
using System;
using UnityEngine;
using DRAROTEC;
using System.Linq;

namespace Simulation
{

	// 宝玉の錬成リスト
	public class SimOrbGenerateSelectWindow : SimWindowBase
	{
		/// <summary>
		/// Every recipe shown, possession lookup and window opened here uses level 1 only.
		/// </summary>
		private const int ORB_LEVEL_ONE = 1;

		private enum Phase
		{
			Initialize,
			Main,
			Update,
			DialogSort,
			DialogSortEnd,
		}

		// Properties

		// Fields
		private SimOrbSelectViewFast view_;
		/// <summary>
		/// Holds the result of a tap callback until the Main phase hands it to Done. It is cleared
		/// each time input restarts.
		/// </summary>
		private SimWindowInputResult inputResult_;
		private SimSeqHttpRequestGetEquipData equipData_;
		private SimSeqHttpRequestItemGet itemData_;
		/// <summary>
		/// Loaded from the memorized sort settings for this screen, then changed by the tab buttons
		/// and the sort dialog. Every sort_ call reads it.
		/// </summary>
		private SimSortInfo	sortInfo_;
		private int selectedTab_;
		/// <summary>
		/// Non-null only while a sort dialog is open. The Main phase uses this to switch into the
		/// dialog phases.
		/// </summary>
		private SimSeqSortDialog sortDialog_;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimOrbGenerateSelectWindow(int type)
		{
			// Applied to sortInfo_ in OnInitialize, where it overrides the tab that was memorized.
			selectedTab_ = type;
		}


		/// <summary>
		/// 初期化
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			// The loaded memorized tab is overwritten on the next line by the tab passed to the
			// constructor.
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbGenerateSelect);
			sortInfo_.selectedTab = selectedTab_;

			// もし、jsonEquipDatasが存在しない場合は
			// キャッシュとして取得しておく
			if (SimParamManager.jsonEquipDatas == null) {
				// A request is created only when the cache is empty. A null field tells cmdCreate
				// to skip the wait for that data.
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}
			// もし、jsonItemDatasが存在しない場合は
			// キャッシュとして取得しておく
			if (SimParamManager.jsonItemGet == null) {
				itemData_ = new SimSeqHttpRequestItemGet();
			}

			// デリバリーパラメータを破棄
			var delivery = new SimDeliveryParameter();
			// All delivery values are zeroed and isDelivery is cleared, so no earlier delivery
			// carries into this screen.
			delivery.deliveryOrbId = 0;
			delivery.deliveryOrbLevel = 0;
			delivery.deliveryOrbNum = 0;
			delivery.gainGold = 0;
			delivery.gainMedal = 0;
			delivery.isDelivery = false;
			SimParamManager.deliveryParameter = delivery;
			// 宝玉を錬成できるかどうかを初期化
			SimParamManager.isOrbCreate = false;

			// UIインスタンスを作成し、返却
			menuTitle = SysTextData.GetText("equip_orb_generation");
			// The view is returned here but built later, in phase 2 of cmdCreate, through
			// WaitCommand.
			view_ = new SimOrbSelectViewFast(1);
			return view_;
		}

		/// <summary>
		/// 実行
		/// </summary>
		public override void cmdCreate()
		{
			// Phases are plain integers here, not Phase values. Each case advances phase by one,
			// and a break with no advance repeats the poll on the next call.
			switch (phase)
			{
				case 0:
					// Waits until the equipment fetch is done, stores its result as the shared
					// cache, and drops the request. If no request was made, it goes straight on.
					if (equipData_ != null)
					{
						if (!equipData_.request.isDone)
						{
							break;
						}

						SimParamManager.jsonEquipDatas = equipData_.jsonResult;
						equipData_ = null;
					}

					phase++;
					break;

				case 1:
					if (itemData_ != null)
					{
						if (!itemData_.request.isDone)
						{
							break;
						}

						SimParamManager.jsonItemGet = itemData_.jsonResult;
						itemData_ = null;
					}

					phase++;
					break;

				case 2:
					// Building the view must finish before phase 3 touches view_.iconGallery or
					// subscribes to onSetupIcon_.
					WaitCommand(view_, view_.cmdCreate);

					phase++;
					break;

				case 3:
					// This is subscribed before sort_, so every icon filled during the first sort
					// gets possession and dim state from onSetupIcon_.
					view_.onSetupIcon += onSetupIcon_;

					sort_();
					if(SimTutorialUtil.IsOptionTutorial(105))
					{
						// During option tutorial 105 the gallery cannot scroll, and cmdInput then
						// opens the tutorial dialog.
						view_.iconGallery.simScrollView.scrollView.enableScroll = false;
					}

					Done();
					break;
			}
		}


		/// <summary>
		/// 入力受付
		/// </summary>
		public override void cmdInput()
		{
			switch (phase)
			{
				//-フェーズ初期化-
				case (int)Phase.Initialize:
					// Other phases jump back here with goto, so phase is set explicitly to restart
					// the input cycle.
					phase = (int)Phase.Initialize;
					inputResult_ = null;
					sortDialog_ = null;
					equipData_ = null;
					// Puts the gallery panel one level above the window's panel. This restores the
					// depth that the long-press handlers drop to -100 before a dialog opens.
					view_.iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel(view_.panelId).panel.depth + 1;

					// SimOrbGenerateWindow sets this after a successful craft. It is cleared
					// before going to Update, so the jump back to Initialize runs only once.
					if (SimParamManager.isOrbCreate)
					{
						// リセットする
						SimParamManager.isOrbCreate = false;
						// 錬成可能チェックをかける
						goto case (int)Phase.Update;
					}
					// チュートリアル
					if(SimTutorialUtil.IsOptionTutorial(105))
					{
						// チュートリアルウィンドウを表示
						inputResult_ = new SimWindowInputResult() {
							changeType	= SimWindowChangeType.Open,
							nextWindow	= new SimTutorialDialogWindow(105,view_.iconGallery.simScrollView.scrollView),
						};
						// This finishes before any callbacks are added or button presses are
						// accepted, so the tutorial window gets all input.
						Done(inputResult_);
						return;
					}

					addCallback_();

					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;

				//-入力待ち-
				case (int)Phase.Main:
					// OnPressSortButton fills sortDialog_ from a callback, so the next poll moves
					// into the dialog phases.
					if (sortDialog_ != null)
					{
						goto case (int)Phase.DialogSort;
					}
					if (inputResult_ == null)
					{
						// Taps are taken from the handlers first (inputResult_ already set), then
						// from SimUIManager. With neither, this poll ends and Main runs again.
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null)
						{
							return;
						}
					}

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					break;

				//-並び替え更新-
				case (int)Phase.Update:
					phase = (int)Phase.Update;
					// Re-sorts with the current data, then re-enters Initialize to restore panel
					// depth and callbacks.
					sort_();
					goto case (int)Phase.Initialize;

				//-ダイアログ選択-
				case (int)Phase.DialogSort:
					phase = (int)Phase.DialogSort;

					// Callbacks and button acceptance are turned off while the sort dialog runs,
					// so taps cannot reach the list beneath it.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					WaitSequence(sortDialog_);
					phase++;
					break;

				case (int)Phase.DialogSortEnd:
					DestroySortDialog();
					// The finished dialog's result decides what happens next. A window change
					// result ends this window, and anything else restarts input on the list.
					inputResult_ = lastRequest.result as SimWindowInputResult;
					if (inputResult_ != null)
					{
						Done(inputResult_);
						return;
					}

					goto case (int)Phase.Initialize;
			}
		}

		public override void cmdShow()
		{
			// args[0] carries the change type. A Back arrival re-sorts, because the return may
			// come after a craft or a profile view.
			SimWindowChangeType changeType = (SimWindowChangeType)args[0];
			if(changeType == SimWindowChangeType.Back)
			{
				// 戻ってきたときはソートするよ
				sort_();
			}

			SimUIManager.ticker.Setup(10043);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		/// <summary>
		/// 解放
		/// </summary>
		public override void cmdRelease()
		{
			SimSeqHttpRequestOrbRecipeIsNewOff orbRecipeIsNewOff = null;
			bool isSendRequest = false;
			// Clears isNew on every recipe in the shared cache, so the flags are reset locally
			// even before the server hears of it.
			foreach (var orbRecipe in SimParamManager.jsonEquipDatas.orbRecipe)
			{
				if (orbRecipe.isNew)
				{
					isSendRequest = true;
					orbRecipe.isNew = false;
				}
			}
			// At most one request is sent, and only if some recipe was marked new.
			if (isSendRequest) {
				orbRecipeIsNewOff = new SimSeqHttpRequestOrbRecipeIsNewOff();
			}
				
			// WaitしないとViewごと削除されてしまうので、Wait
			if (null != orbRecipeIsNewOff) {
				WaitSequence(orbRecipeIsNewOff);
			}

			DestroySortDialog();
			Done();
		}

		/// <summary>
		/// アイコンセットアップイベント
		/// </summary>
		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			// sort_ stores the recipe count in uniqueId, so a value above zero means the recipe
			// can be used. Such icons stay lit and show the shortage mark; the rest are dimmed and
			// marked as having no recipe.
			if (icon.orbIcon.uniqueId > 0)
			{
				icon.orbIcon.possession = view_.GetOrbPossession(SimParamManager.jsonEquipDatas.orbRecipe[num].id, ORB_LEVEL_ONE);
				icon.orbIcon.showPossession = true;
				icon.orbIcon.showRecipeNone = false;
				/// 素材不足で錬成できないかどうか
				icon.orbIcon.showGenerateNone = canCreateOrb_(SimParamManager.jsonEquipDatas.orbRecipe[num], ORB_LEVEL_ONE);

				icon.orbIcon.button.isDim = false;
				icon.orbIcon.SetLevelColorWhite();
			}
			else
			{
				icon.orbIcon.possession = view_.GetOrbPossession(SimParamManager.jsonEquipDatas.orbRecipe[num].id, ORB_LEVEL_ONE);
				icon.orbIcon.showPossession = true;
				icon.orbIcon.showRecipeNone = true;
				icon.orbIcon.showGenerateNone = false;

				icon.orbIcon.button.isDim = true;
				icon.orbIcon.SetLevelColorBlack();
			}
		}
		
		// レシピのマテリアル不足を確認
		private bool canCreateOrb_(SimJsonOrbRecipeData recipe, int level) {
			// The requirement list is the level base data's recipe for this orb and level. Each
			// entry is checked against the held equip soul count.
			SimJsonOrbLevelBaseData orbLevelDate = SimBaseDataUtil.GetOrbLevelBaseData(recipe.id, level);
			foreach (SimJsonRecipeData sjrd in orbLevelDate.recipe) {
				// Null slots in the requirement list are skipped and do not count as short.
				if (null == sjrd) {
					continue;
				}
				// レシピ不足など
				if (sjrd.num > SimItemUtil.GetEquipSoulNumber(sjrd.itemId)) {
					// One short entry is enough. For example, needing 3 while holding 2 returns
					// true at once.
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// コールバックの設定
		/// </summary>
		private void addCallback_()
		{
			// (ソートボタン)ボタン押下イベントコールバック
			view_.buttonSort.button.onPressOn += OnPressSortButton;
			// Every tab button shares OnPressTab, which tells the tabs apart by buttonNo.
			foreach (var item in view_.tabGear.tabButton)
			{
				item.button.onPressOn += OnPressTab;
			}
			view_.iconGallery.onClickWithoutDim += OnClickCell;
			view_.iconGallery.onLongTapWithoutDim += OnLongPressIconRecipe;
			view_.iconGallery.onLongTapDim += OnLongPressIconEquip;
		}

		/// <summary>
		/// コールバックの解除
		/// </summary>
		private void removeCallback_()
		{
			// These mirror addCallback_ exactly, so each Main exit leaves no handler attached
			// before addCallback_ runs again.
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			foreach (var item in view_.tabGear.tabButton)
			{
				item.button.onPressOn -= OnPressTab;
			}
			view_.iconGallery.onClickWithoutDim -= OnClickCell;
			view_.iconGallery.onLongTapWithoutDim -= OnLongPressIconRecipe;
			view_.iconGallery.onLongTapDim -= OnLongPressIconEquip;
		}

		/// <summary>
		/// ソートボタン押下時処理
		/// </summary>
		private void OnPressSortButton(int buttonNo)
		{
			CreateSortDialog();
		}

		/// <summary>
		/// ソートダイアログ生成
		/// </summary>
		private void CreateSortDialog()
		{
			// Repeated presses while a dialog exists are ignored, so only one dialog and one set
			// of subscriptions exist at a time.
			if (sortDialog_ != null)
			{
				return;
			}

			sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.OrbGenerator, view_.iconGalleryNum);
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			// Lets the dialog follow gallery size changes while it is open. DestroySortDialog
			// removes this subscription.
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}

		/// <summary>
		/// ソートダイアログ削除
		/// </summary>
		private void DestroySortDialog()
		{
			if (sortDialog_ == null)
			{
				return;
			}

			// Unsubscribes the two handlers that CreateSortDialog added before dropping the
			// reference. It is safe to call when no dialog exists.
			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
			sortDialog_ = null;
		}

		private void onSortInfoChange_(SimSortInfo sortInfo)
		{
			// The dialog's settings replace the current ones and the list is sorted again at once,
			// while the dialog is still open.
			sortInfo_ = sortInfo;
			sort_();
		}

		/// <summary>
		/// タブボタン押下時処理
		/// </summary>
		private void OnPressTab(int buttonNo)
		{
			// Maps button positions 0 to 4 to selectedTab values. Any other buttonNo returns
			// without sorting.
			switch (buttonNo)
			{
				case 0:
					sortInfo_.selectedTab = 0;
					break;
				case 1:
					sortInfo_.selectedTab = 110;
					break;
				case 2:
					sortInfo_.selectedTab = (int)EquipPart.Head;
					break;
				case 3:
					sortInfo_.selectedTab = (int)EquipPart.Accessory;
					break;
				case 4:
					sortInfo_.selectedTab = (int)EquipPart.Weapon;
					break;
				default:
					return;
			}

			sort_();
		}

		/// <summary>
		/// 背景押下時処理
		/// </summary>
		private void OnClickCell(int buttonNo)
		{
			// buttonNo is used as an index into jsonEquipDatas.orbRecipe, and the chosen recipe
			// opens the crafting window at level 1.
			inputResult_ = new SimWindowInputResult() {
				changeType	= SimWindowChangeType.Next,
				nextWindow	= new SimOrbGenerateWindow(SimParamManager.jsonEquipDatas.orbRecipe[buttonNo], ORB_LEVEL_ONE),
			};
		}

		/// <summary>
		/// 長押し時処理
		/// </summary>
		private void OnLongPressIconRecipe(int buttonNo)
		{
			SimJsonOrbData currentData = null;
			// Looks for a held level 1 orb with the recipe's id. If several match, the last one
			// wins.
			foreach(var orb in SimParamManager.jsonEquipDatas.orb)
			{
				if (SimParamManager.jsonEquipDatas.orbRecipe[buttonNo].id == orb.id
					&& ORB_LEVEL_ONE == orb.level)
				{
					currentData = orb;
				}
			}

			if (currentData == null)
			{
				// 所持していないので生成結晶
				inputResult_ = new SimWindowInputResult() {
					changeType	= SimWindowChangeType.Open,
					nextWindow	= new SimOrbProfileDialogWindow(SimParamManager.jsonEquipDatas.orbRecipe[buttonNo].id, ORB_LEVEL_ONE),
				};
			}
			else
			{
				// 所持しているのでデータを渡して表示
				inputResult_ = new SimWindowInputResult() {
					changeType	= SimWindowChangeType.Open,
					nextWindow	= new SimOrbProfileDialogWindow(currentData),
				};
			}
			// Drops the gallery behind the dialog that is about to open. Phase.Initialize raises
			// it again on return.
			view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
		}

		/// <summary>
		/// 長押し時処理
		/// </summary>
		private void OnLongPressIconEquip(int buttonNo)
		{
			// Dimmed icons open the profile by id and level alone, without looking for a held orb.
			inputResult_ = new SimWindowInputResult() {
				changeType	= SimWindowChangeType.Open,
				nextWindow	= new SimOrbProfileDialogWindow(SimParamManager.jsonEquipDatas.orbRecipe[buttonNo].id, ORB_LEVEL_ONE),
			};
			view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
		}

		/// <summary>
		/// 並び替え
		/// </summary>
		private void sort_()
		{
			// Each recipe becomes level 1 orb icon data whose uniqueId is the recipe count. isNew
			// is kept only when the count is above zero; for example, a count of 0 with isNew true
			// gives isNew false and uniqueId 0, which onSetupIcon_ dims.
			var iconData = SimParamManager.jsonEquipDatas.orbRecipe.Select<SimJsonOrbRecipeData,SimJsonOrbData>(p=>
				new SimJsonOrbData{
					id	= p.id
					,isNew = p.num > 0 ? p.isNew : false
					,level = ORB_LEVEL_ONE
					,uniqueId = p.num
				}
			).ToArray();

			// 並び替え
			view_.Sort(iconData, sortInfo_, true);
		}
	}
}
