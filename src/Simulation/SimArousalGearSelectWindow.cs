/*
 * Shows the player's gear as an icon gallery to choose an arousal target. Equipment and item data
 * are fetched only when SimParamManager has no cached copy, and the gallery is sorted with sort
 * settings loaded for this screen. While being set up, each icon is labelled with missing-material
 * or exceed-limit warnings and dimmed when the gear cannot be aroused further. cmdInput waits for
 * a tap, a long tap, a tab or the sort dialog: a tap opens SimArousalGearWindow, a long tap opens
 * the gear detail, and the sort dialog runs as a sequence. On release, isNew flags are cleared and
 * a request is sent if any flag changed.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimArousalGearSelectWindow : SimWindowBase
	{
		private const int DEPTH_FRONT = -98;

		private SimEquipGearSelectViewFast view_;
		private SimWindowInputResult inputResult_;
		private SimSeqSortDialog sortDialog_;


		private SimSortInfo sortInfo_;
		private int selectedTab_;

		private SimSeqHttpRequestGetEquipData	equipData_;
		private SimSeqHttpRequestItemGet		itemData_;

		public SimArousalGearSelectWindow(int type)
		{
			// Kept until OnInitialize, where it replaces the tab stored in the loaded sort
			// settings.
			selectedTab_ = type;
		}

		/// <summary>
		/// 初期化イベント
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.ArousalGearSelect);
			sortInfo_.selectedTab = selectedTab_;
			menuTitle = SysTextData.GetText("equip_gear_arousal_select");

			// Requests are created only when a cache is empty. cmdCreate phases 0 and 1 wait for
			// them and store the results, so later phases can use both caches.
			if(SimParamManager.jsonEquipDatas == null)
			{
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}
			if(SimParamManager.jsonItemGet == null)
			{
				itemData_ = new SimSeqHttpRequestItemGet();
			}

			view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.EquipMoncoreView);
			return view_;
		}

		/// <summary>
		/// 初期化描画生成
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				if(equipData_ != null)
				{
					// Breaks without advancing while the request is pending, so the next call
					// polls again.
					if(!equipData_.request.isDone)
					{
						break;
					}
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					equipData_ = null;
				}
				phase ++;
				break;

			case 1:
				if(itemData_ != null)
				{
					if(!itemData_.request.isDone)
					{
						break;
					}
					SimParamManager.jsonItemGet = itemData_.jsonResult;
					itemData_ = null;
				}
				phase ++;
				break;

			case 2:
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;

			case 3:
				view_.onSetupIcon += onSetupIcon_;
				view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);

				// In option tutorial 103 scrolling is locked, and cmdInput opens the tutorial
				// dialog instead of accepting taps.
				if (SimTutorialUtil.IsOptionTutorial(103))
				{
					view_.iconGallery.simScrollView.scrollView.enableScroll = false;
				}

				Done();
				break;
			}
		}

		/// <summary>
		/// 初期入力
		/// </summary>
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				inputResult_ = null;
				sortDialog_ = null;

				if (SimTutorialUtil.IsOptionTutorial(103))
				{
					inputResult_ = new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimTutorialDialogWindow(103, view_.iconGallery.simScrollView.scrollView)
					};
					Done(inputResult_);
				}
				else
				{
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					++phase;
				}

				break;

			case 1:
				// The sort button only creates the dialog object. Here input is diverted to case
				// 100, which releases callbacks and runs the dialog as a sequence.
				if(sortDialog_ != null)
				{
					goto case 100;
				}

				if(inputResult_ == null)
				{
					// Tap handlers may have set inputResult_ already. Otherwise the UI manager's
					// result is used, and the method returns until one exists.
					inputResult_ = SimUIManager.inputResult;
					if(inputResult_ == null)
					{
						return;
					}
				}

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;

			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitSequence(sortDialog_);
				++phase;
				break;	

			case 101:
				
				// A null result means the dialog closed without navigating, so case 0 registers
				// the callbacks again and input resumes.
				inputResult_ = lastRequest.result as SimWindowInputResult;
				DestroySortDialog();
				if(inputResult_ != null)
				{
					Done(inputResult_);
				}
				else
				{
					goto case 0;
				}
				break;
			}
		}

		/// <summary>
		/// 表示開始イベント
		/// </summary>
		public override void cmdShow()
		{
			SimWindowChangeType type = (SimWindowChangeType)args[0];
			// On returning with Back or Bookmark, the bookmark flag set by OnPressIcon is cleared
			// and the list is sorted again from the current gear data.
			if( type == SimWindowChangeType.Back || type == SimWindowChangeType.Bookmark)
			{
				bookmark = false;
				view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
			}
			SimUIManager.ticker.Setup(10038);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}
		
		/// <summary>
		/// 解放イベント
		/// </summary>
		public override void cmdRelease()
		{
			SimSeqHttpRequestGearIsNewOff request = null;
			bool isNewOff = false;
			// Clears the flags locally and sends the request only when at least one gear was new.
			foreach(SimJsonGearData data in SimParamManager.jsonEquipDatas.gear)
			{
				if(data.isNew)
				{
					isNewOff = true;
					data.isNew = false;
				}
			}
			if(isNewOff)
			{
				request = new SimSeqHttpRequestGearIsNewOff();

			}

			if(request != null)
			{
				WaitSequence(request);
			}

			DestroySortDialog();

			Done();
		}

		/// <summary>
		/// The checked stage is awake[awakeCount + 1]. For awakeCount 0 and awake.Length 3,
		/// awake[1] is checked. Recipe entries are read until one has itemId 0. A shortfall in soul
		/// count or exceed limit marks the icon as lacking, and an exceed-limit shortfall sets the
		/// ExceedLimit label. A gear already at its last stage is never marked lacking.
		/// </summary>
		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			SimJsonGearData gearData = icon.gearIcon.gearData;
			SimJsonGearBaseData gearBaseData = icon.gearIcon.gearBaseData;

			icon.gearIcon.showLabel |= SimUIGearIcon.IconLabel.Arousal;
			bool isLack = false;
			SimUIGearIcon.LackLabel lackLabel = SimUIGearIcon.LackLabel.Sacrifice;
			if(gearData.awakeCount + 1 < gearBaseData.awake.Length)
			{
				SimJsonGearAwakeBaseData data = gearBaseData.awake[gearData.awakeCount + 1];
				foreach(SimJsonRecipeData recipeData in data.recipe)
				{
					if(recipeData.itemId == 0)
					{
						break;
					}
					if(SimItemUtil.GetEquipSoulNumber(recipeData.itemId) < recipeData.num)
					{
						isLack = true;
						break;
					}
				}
				if(data.needExceedLimit > gearData.exceedLimit)
				{
					lackLabel = SimUIGearIcon.LackLabel.ExceedLimit;
					isLack = true;
				}
			}
			if(isLack)
			{
				icon.gearIcon.SetLackLabel(lackLabel);
			}
			else
			{
				icon.gearIcon.isLack = false;
			}

			// 属性リミット解除進化が必要な場合にガワを選ぶ必要が無い場合
			// 武器進化未チェックの場合と同様にグレーアウト（武器進化の上位素材にならない）
			if (gearData.awakeCount + 1 >= SimBaseDataUtil.GetBaseData(gearData).awake.Length ||
				SimBaseDataUtil.GetBaseData(gearData).awake.Length <= 1 ||
				SimBaseDataUtil.GetBaseData(gearData).purpose != 1 )
			{
				// The icon is dimmed when no next stage exists, when there is at most one awake
				// entry, or when the base data's purpose is not 1.
				icon.gearIcon.button.isDim = true;
			}

		}

		private void addCallback_()
		{
			view_.buttonSort.button.onPressOn += OnPressSortButton;
			view_.iconGallery.onClickWithoutDim += OnPressIcon;
			view_.iconGallery.onLongTap += OnLongPressIcon;
			foreach(SimUIEquipTabIcon icon in view_.tabGear.tabButton)
			{
				icon.button.onPressOn += OnPressTab;
			}
		}

		private void removeCallback_()
		{
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			view_.iconGallery.onClickWithoutDim -= OnPressIcon;
			view_.iconGallery.onLongTap -= OnLongPressIcon;
			foreach(SimUIEquipTabIcon icon in view_.tabGear.tabButton)
			{
				icon.button.onPressOn -= OnPressTab;
			}
		}

		private void OnPressSortButton(int buttonNo)
		{
			CreateSortDialog();
		}

		private void CreateSortDialog()
		{
			// Only one dialog exists at a time. Its two subscriptions are undone in
			// DestroySortDialog, which also clears the field so case 1 stops diverting.
			if(sortDialog_ != null)
			{
				return;
			}

			sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			// Keeps the dialog's gallery count in step with the view while the dialog exists.
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}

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

		private void onSortInfoChange_(SimSortInfo sortInfo)
		{
			sortInfo_ = sortInfo;
			view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
		}

		private void OnPressIcon(int buttonNo)
		{
			// Indexes past the end of the gear array are ignored.
			if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo)
			{
				return;
			}

			if (SimParamManager.jsonEquipDatas.gear[buttonNo] != null)
			{
				bookmark = true;
				inputResult_ = new SimWindowInputResult()
				{
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimArousalGearWindow(SimParamManager.jsonEquipDatas.gear[buttonNo], true)
				};
			}
		}

		private void OnLongPressIcon(int buttonNo)
		{
			if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo)
			{
				return;
			}
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearDetailWindow(SimParamManager.jsonEquipDatas.gear[buttonNo],
				                                     SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
				                                     SimParamManager.jsonPlayerData.hunter.gender,
				                                     SimParamManager.jsonEquipDatas.gear[buttonNo].uniqueId,
				                                     false,
				                                     -1)
			};
		}
		
		/// <summary>
		/// Tab positions 0 to 4 map to selectedTab codes 0, 110, 101, 102 and 103. Any other
		/// position returns without sorting again.
		/// </summary>
		private void OnPressTab(int buttonNo)
		{
			switch(buttonNo)
			{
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
