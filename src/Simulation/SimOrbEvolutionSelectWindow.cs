/*
 * Lists owned orbs that can evolve, one icon per distinct orb with its unequipped count, and opens
 * SimOrbEvolutionWindow for a free copy of the tapped orb. OnInitialize fetches equipment data
 * only when none is cached, and resets the shared delivery parameters and the isOrbCreate flag.
 * cmdCreate waits for that data, builds the view and runs sort_. cmdInput waits for taps, a sort
 * dialog or a tutorial, and re-sorts whenever isOrbCreate is true. On release, recipes flagged
 * isNew are cleared, and a SimSeqHttpRequestOrbRecipeIsNewOff sequence is started if any were set.
 */
using UnityEngine;

// Orb選択ウィンドウ
namespace Simulation
{
	public class SimOrbEvolutionSelectWindow : SimWindowBase
	{
		private SimOrbSelectViewFast view_;			// ビュー
		private SimWindowInputResult inputResult_;		// 入力結果
		private SimSeqHttpRequestGetEquipData equipData_;			// 装備データ
		private SimSeqSortDialog sortDialog_;	// ソートダイアログ
		private SimSortInfo sortInfo_;	// ソート情報
		/// <summary>
		/// Tab filter code copied into sortInfo_.selectedTab. The constructor value is used as it
		/// is, while OnPressTab writes 0, 110, 101, 102 or 103.
		/// </summary>
		private int selectedTab_;			// 選択されているタブ
		
		// コンストラクタ
		public SimOrbEvolutionSelectWindow(int type)
		{
			selectedTab_ = type;
		}
		
		// 初期化
		public override SimViewBase OnInitialize()
		{
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbEvolutionSelect);
			sortInfo_.selectedTab = selectedTab_;
			// データ取得
			if(SimParamManager.jsonEquipDatas == null)
			{
				// Only fetched when the cache is empty. When equipData_ stays null, cmdCreate
				// phase 0 moves on without waiting.
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}
			
			// 配達ボタンの初期値をセット
			SimDeliveryParameter temp = new SimDeliveryParameter();
			temp.deliveryOrbId = 0;
			temp.deliveryOrbLevel = 0;
			temp.deliveryOrbNum = 0;
			temp.gainGold = 0;
			temp.gainMedal = 0;
			temp.isDelivery = false;
			SimParamManager.deliveryParameter = temp;
			SimParamManager.isOrbCreate = false;
			
			// view生成
			menuTitle = DRAROTEC.SysTextData.GetText("equip_orb_evolution_select_orb");	// メニュー名
			view_ = new SimOrbSelectViewFast(1);
			return view_;
		}
		
		// 生成
		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				if(equipData_ != null)
				{
					if(equipData_.request.isDone == false)
					{
						break;
					}
					else
					{
						SimParamManager.jsonEquipDatas = equipData_.jsonResult;
						// パケット解放
						equipData_ = null;
					}
				}
				++phase;
				break;
			case 1:
				// 画面生成
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 2:
				view_.onSetupIcon += onSetupIcon_;
				sort_(false);
				
				// チュートリアル　オーブのリストでタッチ拒否する
				if(SimTutorialUtil.IsOptionTutorial(TutorialDef.OPTION_ORB_EVOLVE2))
				{
					view_.iconGallery.simScrollView.scrollView.enableScroll = false;
				}
				Done();
				break;
			}
		}
		
		// 入力
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
			Prepare:
				// 初期化
				phase = 0;
				inputResult_ = null;
				sortDialog_ = null;
				equipData_ = null;
				view_.iconGallery.simScrollView.scrollView.panel.depth = DRAROTEC.SysUIPanelManager.GetPanel(view_.panelId).panel.depth + 1;
				// isOrbCreate is cleared before the jump, so the re-sort in case 100 runs once and
				// its goto back to Prepare does not loop.
				if(SimParamManager.isOrbCreate == true)
				{
					// 宝珠生成後、ソートして画面更新する。
					SimParamManager.isOrbCreate = false;
					goto case 100;
				}
				// In the tutorial, the window finishes at once with a tutorial dialog result and
				// hooks no callbacks.
				if(SimTutorialUtil.IsOptionTutorial(TutorialDef.OPTION_ORB_EVOLVE2))
				{
					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Open;
					inputResult_.nextWindow = new SimTutorialDialogWindow(TutorialDef.OPTION_ORB_EVOLVE2, view_.iconGallery.simScrollView.scrollView);
					Done(inputResult_);
					break;
				}
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			case 1:
				// ボタンが押されるまで待つ
				if(sortDialog_ != null)
				{
					goto case 200;
				}
				else
				{
					if(inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if(inputResult_ == null)
						{
							return;
						}
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
				}
				break;
			case 100:
				// 並び替えして初期化し直す
				phase = 100;
				sort_(false);
				// Prepare resets phase to 0 and continues the setup.
				goto Prepare;
			case 200:
				phase = 200;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitSequence(sortDialog_);
				++phase;
				break;
			case 201:
				// A null sort dialog result resumes input at Prepare.
				inputResult_ = lastRequest.result as SimWindowInputResult;
				// ソートダイアログを閉じる
				DestroySortDialog();
				if(inputResult_ != null)
				{
					Done(inputResult_);
				}
				else
				{
					goto Prepare;
				}
				break;
			}
		}
		
		// 開く
		public override void cmdShow()
		{
			// args[0] holds the change type. Returning via Back re-sorts the list before showing.
			SimWindowChangeType changeType = (SimWindowChangeType)(int)args[0];
			// 戻るボタン押下時
			if(changeType == SimWindowChangeType.Back)
			{
				// 並び替え
				sort_(false);
			}
			SimUIManager.ticker.Setup(10124);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}
		
		// 閉じる
		public override void cmdRelease()
		{
			// シーケンスメモ表示フラグOFFリクエスト送信
			SimSeqHttpRequestOrbRecipeIsNewOff isNewRequest = null;
			bool productionMemoFlag = false;
			// Every recipe with isNew is cleared here, and the request sequence is started only if
			// at least one was set.
			foreach(SimJsonOrbRecipeData data in SimParamManager.jsonEquipDatas.orbRecipe){
				if(data.isNew){
					productionMemoFlag = true;
					data.isNew = false;
				}
			}
			if(productionMemoFlag){
				isNewRequest = new SimSeqHttpRequestOrbRecipeIsNewOff();
			}
			if(isNewRequest != null){
				WaitSequence(isNewRequest);
			}
			if(sortDialog_ != null)
			{
				// ソートダイアログ破棄
				DestroySortDialog();
			}
			Done();
		}
		
		// 表示時の情報セット
		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			// 未装備枚数更新
			int possessionNum = view_.GetNoneEquipPossession(icon.orbIcon.orbData);
			// Icons in this list are never shown as lacking or dimmed, and the level is drawn in
			// white.
			icon.orbIcon.showPossession = true;
			icon.orbIcon.showLack = false;
			icon.orbIcon.possession = possessionNum;
			icon.orbIcon.SetLevelColorWhite();
			icon.orbIcon.button.isDim = false;
		}
		
		// ボタンのコールバック追加
		private void addCallback_()
		{
			view_.buttonSort.button.onPressOn += OnPressSortButton;	// ソートボタン
			// タブ
			foreach(SimUIEquipTabIcon tab in view_.tabGear.tabButton)
			{
				tab.button.onPressOn += OnPressTab;
			}
			//アイコンギャラリー
			view_.iconGallery.onClickWithoutDim += OnClickCell;
			view_.iconGallery.onLongTapWithoutDim += OnLongPressIconRecipe;
			view_.iconGallery.onLongTapDim += OnLongPressIconEquip;
		}
		
		// ボタンのコールバック削除
		private void removeCallback_()
		{
			view_.buttonSort.button.onPressOn -= OnPressSortButton;	// ソートボタン
			// タブ
			foreach(SimUIEquipTabIcon tab in view_.tabGear.tabButton)
			{
				tab.button.onPressOn -= OnPressTab;
			}
			//アイコンギャラリー
			view_.iconGallery.onClickWithoutDim -= OnClickCell;
			view_.iconGallery.onLongTapWithoutDim -= OnLongPressIconRecipe;
			view_.iconGallery.onLongTapDim -= OnLongPressIconEquip;
		}
		
		// ソートボタンを押した時
		private void OnPressSortButton(int buttonNo)
		{
			CreateSortDialog();
		}
		
		// ソートダイアログの作成
		private void CreateSortDialog()
		{
			if(sortDialog_ != null)
			{
				return;
			}
			sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Orb, view_.iconGalleryNum);
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}
		
		// ソートダイアログの破棄
		private void DestroySortDialog()
		{
			if(sortDialog_ == null)
			{
				return;
			}
			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
			sortDialog_ = null;
		}

		// ソート情報が変わった時
		private void onSortInfoChange_(SimSortInfo sortInfo)
		{
			sortInfo_ = sortInfo;
			sort_(false);
		}
		
		// タブを切替えた時
		private void OnPressTab(int buttonNo)
		{
			switch(buttonNo)
			{
			case 0:
				// Tab buttons map to filter codes: 0 to 0, 1 to 110, 2 to 101, 3 to 102, 4 to 103.
				// Any other button number returns without re-sorting.
				sortInfo_.selectedTab = 0;				// 全て
				break;
			case 1:
				sortInfo_.selectedTab = 110;			// バトル用
				break;
			case 2:
				sortInfo_.selectedTab = 101;			// ステータスアップ用
				break;
			case 3:
				sortInfo_.selectedTab = 102;			// 属性強化用
				break;
			case 4:
				sortInfo_.selectedTab = 103;			// アビリティ用
				break;
			default:
				return;
			}
			
			sort_(false);
		}
		
		// アイコンをタッチした時
		private void OnClickCell(int buttonNo)
		{
			// 装備所持の予備Orb取得
			SimJsonOrbData preparedOrb = GetFreeOrbData(SimParamManager.jsonEquipDatas.orb[buttonNo].id, SimParamManager.jsonEquipDatas.orb[buttonNo].level);
			if(preparedOrb == null){
				return;
			}
			
			inputResult_ = new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimOrbEvolutionWindow(preparedOrb, false, true),
					};
		}

		// アイコンを長押しした時
		private void OnLongPressIconRecipe(int buttonNo)
		{
			SimJsonOrbData orbUniqueData = null;

			// Finds the orb with the tapped icon's uniqueId; if several match, the last one is
			// used.
			foreach (SimJsonOrbData orbData in SimParamManager.jsonEquipDatas.orb)
			{
				if (SimParamManager.jsonEquipDatas.orb[buttonNo].uniqueId == orbData.uniqueId)
				{
					orbUniqueData = orbData;
				}
			}
			if (orbUniqueData == null)
			{
				return;
			}
				
			inputResult_ = new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Open,
					nextWindow = new SimOrbProfileDialogWindow(orbUniqueData),
				};
			// The gallery is pushed below other panels for the dialog, and Prepare restores it.
			view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
		}

		// 装備中のオーブを長押しした時
		private void OnLongPressIconEquip(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimOrbProfileDialogWindow(SimParamManager.jsonEquipDatas.orb[buttonNo]),
			};
			view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
		}

		// OrbUniqueIDが未装備のものか？
		private bool IsEquipOrb(long uniqueId)
		{
			// Returns true when uniqueId is in no gear's orb slots, skipping empty slots. Returns
			// false as soon as it is found.
			foreach (SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear)
			{
				foreach (SimJsonOrbData orbData in gearData.orb)
				{
					if (orbData == null)
						continue;
					if (orbData.uniqueId == uniqueId)
					{
						return false;
					}
						
				}
			}
			return true;
		}

		// 所持リストから引数のIDレベルと一致する装備していないOrbを取得する
		private SimJsonOrbData GetFreeOrbData(int id, int level)
		{
			// Returns the first orb in list order with matching id and level that IsEquipOrb
			// reports as not on any gear, or null.
			foreach (SimJsonOrbData orbData in SimParamManager.jsonEquipDatas.orb)
			{
				//																			      未装備判定
				if (orbData.id == id && orbData.level == level && IsEquipOrb(orbData.uniqueId) == true)
				{
					return orbData;
				}
			}
			return null;
		}

		// ソートする
		private void sort_(bool dontMove = false)
		{
			// multiSet collects orbs already accepted, so any later orb for which Contains returns
			// true is hidden, leaving one icon per distinct orb.
			SimOrbMultiSet multiSet = new SimOrbMultiSet();
			view_.Sort(SimParamManager.jsonEquipDatas.orb, sortInfo_, true, orbData => {
				if(multiSet.Contains(orbData))
				{
					// 重複していたら表示しない
					return false;
				}

				if(!EvolutionSelectCheck(orbData))
				{
					return false;
				}

				// Orbs with no unequipped copies are hidden even if they can evolve. Only accepted
				// orbs are added to multiSet.
				int possessionNum = view_.GetNoneEquipPossession(orbData);
				if(possessionNum == 0)
				{
					// 未装備が無い場合は表示しない
					return false;
				}

				multiSet.Add(orbData);
				return true;
			});
		}

		private bool EvolutionSelectCheck(SimJsonOrbData orbData)
		{
			// An orb can evolve only if its base data has evolution data, a non-zero target orbId,
			// and a needLevel at or below the orb's level. Example: needLevel 5 excludes a level 4
			// orb and admits a level 5 one.
			SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetBaseData(orbData);
			if(orbBaseData.evolution == null)
			{
				// データが無ければ進化対象にならない
				return false;
			}
			if(orbBaseData.evolution.orbId == 0 || orbBaseData.evolution.needLevel > orbData.level)
			{
				// 進化先がないか・必要レベルに達していない時
				return false;
			}
			return true;
		}
	}
}
