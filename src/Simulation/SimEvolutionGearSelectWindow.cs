/*
 * Lists the player's gear for choosing what to evolve, then opens the evolution or detail window
 * for the chosen gear. OnInitialize restores the saved sort settings and, if no equipment data is
 * loaded, starts a request that cmdCreate waits for before building and sorting the view.
 * onSetupIcon_ marks each icon as dimmed or lacking. cmdInput waits in phase 1 for an icon choice
 * or a sort dialog and hands off to the dialog through phases 100–101. cmdRelease clears the gear
 * new-flags and reports them to the server.
 */
namespace Simulation
{
	public class SimEvolutionGearSelectWindow : SimWindowBase
	{
	private SimEquipGearSelectViewFast view_;
	/// <summary>
	/// 次画面から帰ってきた時に使用
	/// </summary>
	private SimWindowInputResult inputResult_;

		private SimSeqSortDialog sortDialog_;
		private SimSortInfo sortInfo_;
	private int selectedTab_;

	private SimSeqHttpRequestGetEquipData equipData_;

	public SimEvolutionGearSelectWindow (int type)
	{
		// Chooses the first tab; OnInitialize writes it over the remembered selectedTab.
		selectedTab_ = type;
	}

	/// <summary>
	/// シーケンス作成時に行う処理
	/// </summary>
	public override SimViewBase OnInitialize()
	{
		sortInfo_ = SimSortMemorize.Load(SimSortOccasion.EvolutionGearSelect);
			sortInfo_.selectedTab = selectedTab_;
		menuTitle = DRAROTEC.SysTextData.GetText("equip_gear_evolution_select");

		// Fetched only when no data is loaded. cmdCreate phase 0 waits for the request and stores
		// the result in SimParamManager.
		if (SimParamManager.jsonEquipDatas == null) {
				equipData_ = new SimSeqHttpRequestGetEquipData ();
		}

			view_ = new SimEquipGearSelectViewFast (null, 99, SimEquipGearSelectViewParam.EquipMoncoreView);


		return view_;
	}

	/// <summary>
	/// 表示内容の作成
	/// </summary>
	public override void cmdCreate()
	{
		switch(phase) {
		case 0:
				if (equipData_ != null) {
					if (!equipData_.request.isDone) {
						break;
					}
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					equipData_ = null;
				}
			++phase;
			break;
			
		case 1:
			WaitCommand(view_, view_.cmdCreate);
			++phase;
			break;
			
		case 2:
				view_.onSetupIcon += onSetupIcon_;
			view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
				// During option tutorial 112 the list cannot scroll, and cmdInput opens the
				// tutorial dialog instead of taking input.
				if (SimTutorialUtil.IsOptionTutorial (112)) {
					view_.iconGallery.simScrollView.scrollView.enableScroll = false;
				}
			
			Done (null);
			break;
		}
	}

	/// <summary>
	/// 入力
	/// </summary>
	public override void cmdInput()
	{
		switch( phase )
		{
		case 0:
			phase = 0;
			
			inputResult_ = null;
			sortDialog_ = null;
				if (SimTutorialUtil.IsOptionTutorial (112)) {
					inputResult_ = new SimWindowInputResult ();
					inputResult_.changeType = SimWindowChangeType.Open;
					inputResult_.nextWindow = new SimTutorialDialogWindow (112, view_.iconGallery.simScrollView.scrollView);
					Done (inputResult_);
					return;
				}

			addCallback_();
			
			SimUIManager.BeginAcceptButtonPress();
			
			++phase;
			break;
			
		case 100:
			phase = 100;
			removeCallback_();
			
			SimUIManager.EndAcceptButtonPress();

			WaitSequence(sortDialog_);
			++phase;
			break;
			
		case 101:
			phase = 101;
			
			// The dialog's result ends the window when it is a SimWindowInputResult. Otherwise the
			// dialog is dropped and phase 0 attaches callbacks again for more input.
			inputResult_ = lastRequest.result as SimWindowInputResult;
			DestroySortDialog ();
			if(inputResult_ != null) {
				Done (inputResult_);
				return;
			}
				goto case 0;
			
		case 1:
			// A sort dialog opened by the sort button takes priority over an icon choice.
			// Otherwise the window waits for a result from OnPressIcon, OnLongPressIcon or
			// SimUIManager, then detaches callbacks and finishes.
			if (sortDialog_ == null) {
				if(inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if(inputResult_ == null) {
						break;
					}
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
			}
			goto case 100;
		}
	}
	
	/// <summary>
	/// 表示
	/// </summary>
	public override void cmdShow()
	{
			SimWindowChangeType changeType = (SimWindowChangeType)(int)args [0];
			// Coming back with Back or Bookmark clears the bookmark that OnPressIcon set. It also
			// re-sorts from jsonEquipDatas, which picks up gear that SimEvolutionAnimWindow
			// replaced.
			if (changeType == SimWindowChangeType.Back || changeType == SimWindowChangeType.Bookmark) {
				bookmark = false;
				view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
			}

			SimUIManager.ticker.Setup(10066);
			SelfCommand(base.cmdShow, args[0]);
			Done(null);
		}

		public override void cmdRelease () {
			// 見たフラグが ON になっているならビューではなくモデルの処理でサーバーに送っておく
			SimSeqHttpRequestGearIsNewOff requestGearIsNewOff = null;
			bool isNew = false;
			// Each isNew flag is cleared locally, and one request is sent only if at least one
			// flag was set.
			foreach (SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear) {
				if (gearData.isNew) {
					isNew = true;
					gearData.isNew = false;
				}
			}
			if (isNew) {
				requestGearIsNewOff = new SimSeqHttpRequestGearIsNewOff ();
			}
			if (requestGearIsNewOff != null) {
				WaitSequence (requestGearIsNewOff);
			}

			Done (null);
		}

	/// <summary>
	/// 装備の設定
	/// </summary>
	private void onSetupIcon_(int num, SimUICommonIcon icon)
	{
		// Gear with no evolution entry, or whose first entry starts at or after the client time,
		// is dimmed and not marked lacking.
		SimJsonGearData gearData = icon.gearIcon.gearData;
		SimJsonGearBaseData baseData = icon.gearIcon.gearBaseData;

		// 強化可能か
		if (baseData.evolution.Length == 0) {
			icon.gearIcon.isLack = false;
				icon.gearIcon.button.isDim = true;
			return;
		} else {
			if (DRAROTEC.SysTime.clientTime <= baseData.evolution [0].startTime) {
				icon.gearIcon.isLack = false;
				icon.gearIcon.button.isDim = true;
				return;
			}
		}

		// Checks run in order and the first failure sets the label: materials, then level, then
		// awakening. For example, a recipe entry needing 2 of an item held once gives the
		// Sacrifice label even if the level is also too low.
		SimJsonGearEvolutionBaseData evolution = baseData.evolution[0];

		// 素材優先
		foreach (SimJsonRecipeData recipe in evolution.recipe) {
			// An itemId of 0 ends the recipe list.
			if (recipe.itemId == 0) break;
			if (possessionNum_(recipe.itemId, true) < recipe.num) {
				icon.gearIcon.SetLackLabel (SimUIGearIcon.LackLabel.Sacrifice);
				return;
			}
		}

		// 次にレベル制限
		if(gearData.level < SimGearLevelUtil.getLimitLevelMax(baseData)) {
			icon.gearIcon.SetLackLabel(SimUIGearIcon.LackLabel.Level);
			return;
		}

		//覚醒限界
		if (evolution.isAwake && gearData.awakeCount == 0) {
			// Only evolutions marked isAwake require the gear to have been awakened at least once.
			icon.gearIcon.SetLackLabel (SimUIGearIcon.LackLabel.Awake);
			return;
		}

		icon.gearIcon.isLack = false;




		return;
	}

	/// <summary>
	/// 所持数を取得
	/// </summary>
	/// <returns>所持数</returns>
	/// <param name="itemId">装備ID.</param>
	/// <param name="isLimit">Is limit.</param>
		private int possessionNum_(int itemId, bool isLimit=false)
	{
		// Counts gear entries with the given id, adding each entry's exceedLimit when isLimit is
		// true. For example, two copies with exceedLimit 1 and 0 give 1+1+1+0 = 3. A soul entry
		// with the same id replaces the count with its num instead of adding to it. With no
		// equipment data loaded, the count is 0.
		if (SimParamManager.jsonEquipDatas == null) {
			return 0;
		}
		int ret = 0;
		foreach (SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear) {
			if (gearData.id == itemId) {
				++ret;
				if (isLimit) {
					ret += gearData.exceedLimit;
				}
			}
		}

		foreach (SimJsonSoulData soulData in SimParamManager.jsonEquipDatas.soul) {
			if (soulData.id == itemId) {
				ret = soulData.num;
			}
		}
		
		return ret;
	}

	/// <summary>
	/// コールバックを追加
	/// </summary>
	private void addCallback_()
	{
			// Kept in step with removeCallback_. cmdInput phase 0 adds handlers and every exit
			// path removes them, so they are attached only once.
			view_.buttonSort.button.onPressOn += OnPressSortButton;
		view_.iconGallery.onClickWithoutDim += OnPressIcon;
		view_.iconGallery.onLongTap += OnLongPressIcon;
		
		foreach (SimUIEquipTabIcon ctrl in view_.tabGear.tabButton) {
				ctrl.button.onPressOn += OnPressTab;
		}	
	}
	
	/// <summary>
	/// コールバックを削除
	/// </summary>
	private void removeCallback_()
	{
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
		view_.iconGallery.onClickWithoutDim -= OnPressIcon;
		view_.iconGallery.onLongTap -= OnLongPressIcon;
		
		foreach (SimUIEquipTabIcon ctrl in view_.tabGear.tabButton) {
				ctrl.button.onPressOn -= OnPressTab;
			}		
		}

		/// <summary>
		/// ソートボタンを押したとき
		/// </summary>
		private void OnPressSortButton(int buttonNo)
		{
			CreateSortDialog ();
		}

		/// <summary>
		/// ソートダイアログを作成
		/// </summary>
		private void CreateSortDialog()
		{
			// Only one dialog exists at a time. It receives sort changes and gallery-size changes
			// until DestroySortDialog detaches both.
			if (sortDialog_ != null) {
				return;
			}
			sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}
		
		/// <summary>
		/// ソートダイアログを削除
		/// </summary>
		private void DestroySortDialog()
		{
			if (sortDialog_ == null) {
				return;
			}
			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
			sortDialog_ = null;
		}
		
		/// <summary>
		/// ソート情報が変更されたとき
		/// </summary>
		private void onSortInfoChange_(SimSortInfo sortInfo)
		{
		sortInfo_ = sortInfo;
			view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
		}

		/// <summary>
		/// アイコンを押したとき
		/// </summary>
		/// <param name="buttonNo">Button no.</param>
		private void OnPressIcon(int buttonNo) {

			// buttonNo is used directly as an index into jsonEquipDatas.gear, so indexes past its
			// end are ignored.
			if(SimParamManager.jsonEquipDatas.gear.Length <= buttonNo) {
				return;
			}

			if (SimParamManager.jsonEquipDatas.gear [buttonNo] != null) {
				// bookmark is set before the evolution window opens and cleared by cmdShow on
				// return.
				bookmark = true;
				inputResult_ = new SimWindowInputResult ();
				inputResult_.changeType = SimWindowChangeType.Next;
				inputResult_.nextWindow = new SimEvolutionGearWindow(SimParamManager.jsonEquipDatas.gear [buttonNo], true);
			}
		}

		private void OnLongPressIcon(int buttonNo) {

			if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo) {
				return;
			}

			// The details use the weapon of the first hunter in the first deck, together with the
			// player's gender.
			inputResult_ = new SimWindowInputResult ();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimGearDetailWindow (SimParamManager.jsonEquipDatas.gear [buttonNo], SimParamManager.jsonDeckDatas [0].hunterData [0].weapon.id, SimParamManager.jsonPlayerData.hunter.gender, SimParamManager.jsonEquipDatas.gear [buttonNo].uniqueId, false);

		}

		/// <summary>
		/// タブを押したとき
		/// </summary>
		/// <param name="buttonNo">0始まりの数値</param>
		private void OnPressTab(int buttonNo)
		{
		// Maps tab index 0–4 to the selectedTab value stored in the sort info. Any other index
		// returns without re-sorting.
		switch (buttonNo) {
		case 0:
			sortInfo_.selectedTab = 0;
			break;
		case 1:
			sortInfo_.selectedTab = 110;
			break;
		case 2:
			sortInfo_.selectedTab = 101;
			break;
		case 3:
			sortInfo_.selectedTab = 102;
			break;
		case 4:
			sortInfo_.selectedTab = 103;
			break;
		default:
			return;
		}
		view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
		}
	}
}
