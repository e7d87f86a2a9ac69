/*
 * Lets the player pick a breed monster for one PvP formation slot and sends the change to the
 * server. OnInitialize restores the saved sort settings and builds the view, cmdCreate waits for
 * the view and sorts its icon gallery, and cmdInput then polls a phase loop. Button callbacks only
 * set sortDialog_ or cmdRequest_; the loop notices them on its next tick, detaches the callbacks
 * and waits on the sort dialog or the formation request. A monster press stores its id in the
 * static SimPvpFormationWindow.selectMonsterId_. cmdChangeFormation reads that id to build the
 * request and writes the reply back into SimPvpFormationWindow.jsonData_.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Describes the slot being edited: the monster currently placed there, and the position pair
	/// sent with the change request.
	/// </summary>
	public class SimPvPFormationSelectInfo
	{
		public int monsterId;
		public int position;
		public int positionOrder;
	}

	/// <summary>
	/// 選択ウインドウ。
	/// </summary>
	public class SimPvPFormationSelectWindow : SimWindowBase
	{
		private SimBreedSelectView view_;

		private SimWindowInputResult inputResult_ = null;
		private SimSortRule sortRule_ = SimSortRule.Numerical;
		private SimSeqSortDialog sortDialog_;
		private SimSortAttribute sortAttributes_ = SimSortAttribute.All;
		private SysCommandRequest cmdRequest_;

		SimSeqHttpRequestPvPChangeFormation changeRequest_;

		/// <summary>
		/// Loaded and saved together with sortRule_ and sortAttributes_ under the BreedSelect
		/// occasion, so the chosen sort is restored when the list is opened again.
		/// </summary>
		SimSortOrder sortOrder_;

		/// <summary>
		/// Rarity tab index, taken from the buttonNo that addCallback_ assigns in tab order.
		/// </summary>
		int selectedTab_;

		SimPvPFormationSelectInfo info_;

		public SimPvPFormationSelectWindow(SimPvPFormationSelectInfo info)
		{
			info_ = info;
		}

		public override SimViewBase OnInitialize()
		{
			// Fills the three sort fields by ref from what OnSortChange last saved for this
			// occasion.
			SimSortMemorize.Load(SimSortOccasion.BreedSelect, ref sortRule_, ref sortAttributes_, ref sortOrder_);

			menuTitle = SysTextData.GetText("breed_list_title");
			
			view_ = new SimBreedSelectView();

			return view_;
		}

		/// <summary>
		/// 生成コマンド。
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase) {
				case 0:
					WaitCommand(view_, view_.cmdCreate);
					++phase;
					break;

				case 1:
					// Subscribed before the first Sort, so any icon set up from then on goes
					// through onSetupIcon_.
					view_.iconGallery.onSetupIcon += onSetupIcon_;

					// The first sort passes descending order explicitly. Later sorts in
					// OnSortChange and OnPressTab use sortOrder_.
					view_.Sort(sortRule_, sortAttributes_, selectedTab_, SimSortOrder.Decending);

					// 初期化は終了
					Done();
					break;
			}
		}
		
		/// <summary>
		/// 入力待ちコマンド。
		/// </summary>
		public override void cmdInput()
		{
			switch( phase ) {
			// Phase 0 clears the pending results and re-attaches the callbacks. The loop comes
			// back here after a sort dialog closes, or after a formation request ends without a
			// window result.
			case 0:
				phase = 0;
				inputResult_ = null;
				sortDialog_ = null;
				cmdRequest_ = null;

				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			case 1:
				// Setting phase to 100 and then incrementing leaves it at 101. The next tick after
				// the dialog sequence therefore runs the unsubscribe step, not another wait.
				if (sortDialog_ != null) {
					phase = 100;

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					WaitSequence(sortDialog_);
					++phase;
					break;
				}

				// Same pattern for a monster press: phase ends at 201 while WaitRequest waits for
				// cmdChangeFormation.
				if (cmdRequest_ != null) {
					phase = 200;

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					WaitRequest(cmdRequest_);
					++phase;
					break;
				}

				// A result can also come from elsewhere through SimUIManager.inputResult. While
				// there is none, the method returns with the callbacks still attached and polls
				// again on the next tick.
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) {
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
				// Unsubscribing and clearing sortDialog_ before restarting at phase 0 keeps the
				// next loop from finding the old dialog and waiting on it again.
				sortDialog_.onSortChange -= OnSortChange;
				sortDialog_ = null;
				goto case 0;
			case 200:
				phase = 200;

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// フォーメーションの変更後、画面破棄
				WaitRequest(cmdRequest_);
				++phase;
				break;
			case 201:
				// A SimWindowInputResult from cmdChangeFormation closes this window with it.
				// Anything else restarts input at phase 0.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done(inputResult_);
					return;
				}
				goto case 0;
			}
		}
		
		/// <summary>
		/// 表示。
		/// </summary>
		public override void cmdShow() {

			//チュートリアル実施
			SimUIManager.ticker.Setup(10112);

			// Starts the base show as its own command with the caller's first argument, then
			// finishes at once so the caller does not wait for it.
			SelfCommand(base.cmdShow, args[0]);
			// 待たない
			Done();
		}

		/// <summary>
		/// モンスターを選んだ時
		/// </summary>
		private void cmdChangeFormation()
		{
			switch (phase) {
			case 0:
				phase = 0;

				// Builds the request from the id stored by OnPressMonster and from the slot's
				// position and positionOrder in info_.
				changeRequest_ = new SimSeqHttpRequestPvPChangeFormation();
				changeRequest_.monsterId = SimPvpFormationWindow.selectMonsterId_;
				changeRequest_.position = info_.position;
				changeRequest_.positionOrder = info_.positionOrder;

				++phase;
				break;
			case 1:
				// Polls each tick until the HTTP request has finished.
				if (!changeRequest_.request.isDone) {
					break;
				}
				// On error, phase 0 builds a new request with the same values on the next tick, so
				// the change is attempted again.
				if (changeRequest_.request.isError) {
					// 失敗
					phase = 0;
					break;
				}
				
				var jsonData = SimPvpFormationWindow.jsonData_;

				// フォーメーションを再設定する
				jsonData.formation = changeRequest_.jsonResult.formation;
				changeRequest_ = null;

				// 各フォーメーションのブリードを検索して設定する
				foreach (var formation in jsonData.formation) {
					// Links each formation entry to its breed record by monster id and copies the
					// slot position onto that record. Entries whose id is not found in breedData
					// are skipped and get no breed.
					var monster = SimParamManager.jsonBreedMonsterDatas.breedData.Find(p => {
							return p.id == formation.monsterId;
						}
					);
					if (monster == null) {
						continue;
					}
				
					monster.position = formation.position;
					formation.breed = monster;
				}

				// 完了
				Done(new SimWindowInputResult { changeType=SimWindowChangeType.Back });
				break;
			}
		}

		/// <summary>
		/// コールバックを追加。
		/// </summary>
		private void addCallback_() {
			view_.buttonSort.button.onPressOn += OnPressSortButton;
			
			view_.iconGallery.onClick += OnPressMonster;
			
			int i = 0;
			// Numbers the tabs 0, 1, 2 and so on in tabButton order. OnPressTab uses that number
			// as the tab index when sorting, so the third tab sorts with selectedTab_ 2.
			foreach (SimUIEquipTabIcon tabIcon in view_.tabRarity.tabButton) {
				tabIcon.button.buttonNo = i;
				tabIcon.button.onPressOn += OnPressTab;
				++i;
			}
		}
		
		/// <summary>
		/// コールバックを削除。
		/// </summary>
		private void removeCallback_() {
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			
			view_.iconGallery.onClick -= OnPressMonster;
			
			foreach (SimUIEquipTabIcon tabIcon in view_.tabRarity.tabButton) {
				tabIcon.button.onPressOn -= OnPressTab;
			}
		}
		
		/// <summary>
		/// ソートボタンが押された時。
		/// </summary>
		private void OnPressSortButton(int buttonNo){
			// Only records the dialog. cmdInput phase 1 sees the non-null field and waits on it.
			sortDialog_ = new SimSeqSortDialog(sortRule_, sortAttributes_, sortOrder_, SimSortDialogType.Breed);
			
			sortDialog_.onSortChange += OnSortChange;
		}

		/// <summary>
		/// ソートの種類が変更されたら。
		/// </summary>
		/// <param name="sortRule">結果的な、並べ替え順番の種類。</param>
		/// <param name="sortAttributes">並べ替える属性の種類。</param>
		/// <param name="sortOrder">昇順/降順を指定。</param>
		private void OnSortChange(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder) {
			// Re-sorts and saves only when at least one setting differs, so confirming the dialog
			// unchanged does nothing.
			if (sortRule_ != sortRule ||
			    sortAttributes_ != sortAttributes ||
			    sortOrder_ != sortOrder)
			{
				sortRule_ = sortRule;
				sortAttributes_ = sortAttributes;
				sortOrder_ = sortOrder;
				view_.Sort(sortRule_, sortAttributes_, selectedTab_, sortOrder_);
				SimSortMemorize.Save(SimSortOccasion.BreedSelect, sortRule_, sortAttributes_, sortOrder_);
			}
		}


		/// <summary>
		/// モンスターを選んだ時
		/// </summary>
		private void OnPressMonster(int buttonNo) {

			// Gallery entries without breed data ignore the press.
			if (view_.iconGallery.datas[buttonNo].breedData == null) {
				return;
			}

			SimPvpFormationWindow.selectMonsterId_ = view_.iconGallery.datas[buttonNo].breedData.id;

			// モンスター選択
			cmdRequest_ = SelfCommandParallel(cmdChangeFormation);
		}

		/// <summary>
		/// レアリティタブが押された時。
		/// </summary>
		private void OnPressTab(int buttonNo) {
			selectedTab_ = buttonNo;
			view_.Sort(sortRule_, sortAttributes_, selectedTab_, sortOrder_);
		}
		
		/// <summary>
		/// アイコン初期化完了時。
		/// </summary>
		private void onSetupIcon_(int num, SimUICommonIcon icon) {
			
			SimJsonGearBaseData baseData = icon.gearIcon.gearBaseData;

			if (icon.gearIcon.breedData == null) {
				return;
			}

			// 現在配置中のモンスターを暗くする
			if (info_.monsterId == icon.gearIcon.breedData.id) {
				icon.gearIcon.button.isDim = true;
			}

			// 探索中のモンスターを選べなくする
			if (icon.gearIcon.breedData.isExplore) {
				icon.gearIcon.button.isEnable = false;
			}
		}
	}

}
