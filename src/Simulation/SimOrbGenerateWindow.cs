/*
 * Runs the crafting screen for one orb recipe. It builds SimOrbGenerateView and drives a phase
 * machine in cmdInput. A start press asks for confirmation, a shortcut press opens the
 * time-shortening dialog, and either path sends an orb create request. On success it fetches fresh
 * equipment data, updates local gold or item counts, and shows the newest orb in an item-get
 * dialog. SimParamManager.shortTimeType and isOrbCreate carry state to and from other windows.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	// 宝玉錬成ウィンドウ
	public class SimOrbGenerateWindow : SimWindowBase
	{
		/// <summary>
		/// 定数宣言
		/// </summary>
		private const int MATERIAL_MAX = 10;		// 作成に使用出来るソウルの数

		private enum Phase
		{
			Initialize,
			Main,
			Update,
			UpdateWait,
			UpdateDataWait,
			Done,
			MainDialog,
			MainDialogResult,
		}

		/// <summary>
		/// Set after a successful craft. The next Initialize pass reads it to open the item-get
		/// dialog, then clears it.
		/// </summary>
		private bool isGenerate;

		private SimOrbGenerateView view_;
		private SimWindowInputResult inputResult_;

		/// <summary>
		/// Request for the server call, which the Update phase waits on.
		/// </summary>
		private SysCommandRequest cmdRequest_ = null;	// コマンドリクエスト
		/// <summary>
		/// Set by OnPressStart. Its presence sends Main into the dialog phases.
		/// </summary>
		private SysCommandRequest cmdDialogRequest_ = null;	// ダイアログリクエスト
		private SimJsonOrbRecipeData recipeData_;
		private int level_;
		private SimSeqHttpRequestOrbCreate orbCreateRequest_;
		private SimSeqHttpRequestGetEquipData equipData_;
		/// <summary>
		/// Keeps the crafted recipe's id so the same record can be found again in the refreshed
		/// data.
		/// </summary>
		private int recipeId_;
	
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimOrbGenerateWindow(SimJsonOrbRecipeData recipeData, int level = 1)
		{
			recipeData_ = recipeData;
			level_ = level;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("equip_show_generation");
	
			// 短縮種別を初期化
			SimParamManager.shortTimeType = 0;
			
			// UIインスタンスを作成し、返却
			view_ = new SimOrbGenerateView(recipeData_, level_);
			return view_;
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
				phase = (int)Phase.Initialize;
				inputResult_ = null;
				cmdRequest_ = null;
				cmdDialogRequest_ = null;

				// もし、錬成が成功したなら、
				// アイテム獲得ダイアログを表示する
				if (isGenerate)
				{
					// 最後に追加された宝玉を表示
					var num = SimParamManager.jsonEquipDatas.orb.Length;
					inputResult_ = new SimWindowInputResult() {
						changeType	= SimWindowChangeType.Open,
						nextWindow	= new SimItemGetDialogWindow(0, SimParamManager.jsonEquipDatas.orb[num - 1]),
					};

					// 一応、 武器作りの画面を渡せばダイアログ表示をしたかチェックしてくれるが、
					// 短期記憶で保管されているかも知れないので、bool値を破棄
					isGenerate = false;
					// Done removes callbacks and ends the window with the dialog result, skipping
					// the input wait.
					goto case (int)Phase.Done;
				}

				addCallback_();

				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			
			//-入力待ち-
			case (int)Phase.Main:
				// A nonzero shortcut type is sent as the create request's type at once, without
				// the confirmation dialog.
				if (SimParamManager.shortTimeType != 0)
				{
					requestOrbCreate(SimParamManager.shortTimeType);
					removeCallback_();
					goto case (int)Phase.Update;
				}
				else
				{
					if (cmdDialogRequest_ != null)
					{
						goto case (int)Phase.MainDialog;
					}
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null)
						{
							return;
						}
					}

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
				}
				break;
						
			//-錬成-
			case (int)Phase.Update:
				phase = (int)Phase.Update;
				// The request is waited on first; UpdateWait then reads cmdRequest_.result.
				WaitRequest(cmdRequest_);
				phase++;
				break;
			
			case (int)Phase.UpdateWait:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;

				  // 錬成結果獲得
                var request = orbCreateRequest_.request;
                // A done request with resCode 0 counts as success and moves on to refetch
                // equipment data. Otherwise a window result ends this window, or the phase stays
                // in UpdateWait and checks again next call.
                if (request.isDone && orbCreateRequest_.resCode == 0)
                {
					// 生産アイテム表示用に宝玉IDを退避しておく
					recipeId_ = recipeData_.id;
					equipData_ = new SimSeqHttpRequestGetEquipData();
					goto case (int)Phase.UpdateDataWait;
				}
                else
                {
					if (null != inputResult_)
					{
						Done(inputResult_);
						return;
					}
				}
				break;
			
			case (int)Phase.UpdateDataWait:
				phase = (int)Phase.UpdateDataWait;
				// Polls until the equipment fetch is done, then swaps in the new data.
				if (!equipData_.request.isDone)
				{
					break;
				}
				
				// データ反映
				SimParamManager.jsonEquipDatas = equipData_.jsonResult;
				equipData_ = null;

				// 錬成可能数を減らす
				recipeData_.num--;
				
				foreach (var orbrecipe in SimParamManager.jsonEquipDatas.orbRecipe)
				{
					if (recipeId_ == orbrecipe.id)
					{
						recipeData_ = orbrecipe;
					}
				}
				// A normal craft subtracts the level's gold cost from local user data. A shortcut
				// craft updates the shortcut cost in ItemUpDate instead.
				if (SimParamManager.shortTimeType == 0)
				{
					// ゴールドを減らし、ユーザーパラメータを更新
                	SimParamManager.jsonHome.userParam.gold -= SimBaseDataUtil.GetOrbLevelBaseData(recipeData_.id, level_).gold;
                	SimUserParamUtil.ApplyToUI();
				}
                else
                {
					ItemUpDate();
                }

				view_.UpdateView(recipeData_);

				isGenerate = true;	// 錬成成功時にtrue
				// Tells the list window to re-sort when control returns to it.
				SimParamManager.isOrbCreate = true;	// 錬成可能かどうか
				SimParamManager.shortTimeType = 0;
				// Going back to Initialize with isGenerate true opens the item-get dialog and ends
				// this window.
				goto case (int)Phase.Initialize;

			//-終了-
			case (int)Phase.Done:
				phase = (int)Phase.Done;

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				if (inputResult_ != null)
				{
					Done(inputResult_);
					return;
				}
				break;

			case (int)Phase.MainDialog:
				phase = (int)Phase.MainDialog;

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				WaitRequest(cmdDialogRequest_);

				phase++;
				break;

			case (int)Phase.MainDialogResult:
				// Only 2 sends a create request, with type 0. Only 1 returns to waiting for input.
				// Any other value leaves the phase here to poll again.
				int result = (int)cmdDialogRequest_.result;
				if (result == 2)
				{
					requestOrbCreate();
					goto case (int)Phase.Update;
				}
				else if (result == 1)
				{
					goto case (int)Phase.Initialize;
				}
				break;
			}
		}

		/// <summary>
		/// 表示開始
		/// </summary>
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10044);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		/// <summary>
		/// コールバックの設定
		/// </summary>
		private void addCallback_()
		{
			view_.generateButton.startButton.onPressOn += OnPressStart;
			view_.generateButton.changeButton.onPressOn += OnPressChange;
			view_.generateButton.shortOneButton.onPressOn += OnPressShort;
			view_.generateButton.shortTwoButton.onPressOn += OnPressShort;
			view_.orbGenerate.detailButton.onPressOn += OnPressDetail;
		}

		/// <summary>
		/// コールバックの解除
		/// </summary>
		private void removeCallback_()
		{
			view_.generateButton.startButton.onPressOn -= OnPressStart;
			view_.generateButton.changeButton.onPressOn -= OnPressChange;
			view_.generateButton.shortOneButton.onPressOn -= OnPressShort;
			view_.generateButton.shortTwoButton.onPressOn -= OnPressShort;
			view_.orbGenerate.detailButton.onPressOn -= OnPressDetail;
		}

		/// <summary>
		/// 錬成ボタン押下時処理
		/// </summary>
		private void OnPressStart(int buttonNo)
		{
			// 確認ダイアログを表示
			var dialog = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("equip_generation_dialog"), SysUIPanelId.Dialog);
			// Only the request is kept. Main sees it on the next poll and moves to MainDialog.
			cmdDialogRequest_ = dialog.request;
		}

		/// <summary>
		/// 変更ボタン押下時処理
		/// </summary>
		private void OnPressChange(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() {changeType = SimWindowChangeType.Back};
		}

		private void OnPressShort(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() {
				changeType	= SimWindowChangeType.Open,
				nextWindow	= new SimTimeShortDialogWindow(SimBaseDataUtil.GetOrbLevelBaseData(recipeData_.id, level_).shortRecipe, SimShortTimeCategory.OrbCreate)};
			// Cleared before the dialog opens, so Main sends a request only after the dialog sets
			// a new nonzero type.
			SimParamManager.shortTimeType = 0;
		}

		/// <summary>
		/// オーブ錬成リクエスト
		/// </summary>
		/// <param name="type">種別</param>
		private void requestOrbCreate(int type = 0)
		{
			// Cleared first, so a recipe id of 0 leaves no request object and no new cmdRequest_.
			orbCreateRequest_ = null;
			if (recipeData_.id == 0)
			{
				return;
			}
			orbCreateRequest_ = new SimSeqHttpRequestOrbCreate();
			orbCreateRequest_.orbId = recipeData_.id;
			orbCreateRequest_.type = type;
			cmdRequest_ = orbCreateRequest_.request;

			// Stops button presses at once, before the request completes.
			SimUIManager.EndAcceptButtonPress();
		}

		private void ItemUpDate()
		{
			// Used only when shortTimeType is 2; the other branch replaces it with the shortcut
			// recipe's item id.
			int shortItemId = 10000002;
			int shortNum = SimBaseDataUtil.GetOrbLevelBaseData(recipeData_.id, level_).shortRecipe.rainbowNum;
			if (SimParamManager.shortTimeType == 2)
			{
				// 虹色結晶
				SimParamManager.jsonHome.userParam.cp -= shortNum;

				// 無料分から先に消費し、足りない分は有料分から消費する
				if (SimParamManager.jsonHome.userParam.rainbowGearFree >= shortNum)
				{
					// Free stock is spent first. For example, cost 5, free 3 and paid 10 give paid
					// 10 - (5 - 3) = 8 and free 0.
					SimParamManager.jsonHome.userParam.rainbowGearFree = SimParamManager.jsonHome.userParam.rainbowGearFree - shortNum;
				}
				else
				{
					SimParamManager.jsonHome.userParam.rainbowGearPaid = SimParamManager.jsonHome.userParam.rainbowGearPaid - (shortNum - SimParamManager.jsonHome.userParam.rainbowGearFree);
					SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
				}
				
				// 所持数が変更になるのでここで反映しておく
				SimUserParamUtil.ApplyToUI();

			}
			else
			{
				// それ以外は素材かコイン
				shortItemId = SimBaseDataUtil.GetOrbLevelBaseData(recipeData_.id, level_).shortRecipe.itemId;
				shortNum = SimBaseDataUtil.GetOrbLevelBaseData(recipeData_.id, level_).shortRecipe.num;				
			}
			
			// Subtracts the cost from the first held item with the chosen id. If none matches,
			// item counts do not change.
			for (int i = 0; i < SimParamManager.jsonItemGet.items.Length; i++)
			{
				if (SimParamManager.jsonItemGet.items[i].id == shortItemId)
				{
					SimParamManager.jsonItemGet.items[i].num -= shortNum;
					break;
				}
			}
		}

		/// <summary>
		/// 詳細情報押下イベント
		/// </summary>
		private void OnPressDetail(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() {
				changeType	= SimWindowChangeType.Open,
				nextWindow = new SimOrbProfileDialogWindow(recipeData_.id, 1),
			};
		}
	}
}
