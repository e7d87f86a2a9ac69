/*
 * Shows the PvP opponent-selection screen. It fetches an opponent list from the server and passes
 * it, with the PvP data given at construction, to the view. It then waits for a button press and
 * leaves with a transition result. OnInitialize starts the first fetch and cmdCreate polls it.
 * cmdInput registers the button handlers, which either store a result in inputResult_ or start
 * cmdReSearch in parallel through cmdRequest_. A re-search pauses input and may replace
 * jsonPvpBattleHunter_ and refresh the view; input then starts over with the handlers registered
 * again.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	// 対戦形式相手選択画面コマンドクラス
	public class SimPvpMatchingWindow : SimWindowBase
	{
		private SimPvpMatchingView view_;
		/// <summary>
		/// Set by the button handlers. cmdInput polls it each frame and leaves the window as soon
		/// as it is non-null.
		/// </summary>
		private SimWindowInputResult inputResult_;
		/// <summary>
		/// Non-null only while a re-search started by OnPressReSearch is pending. cmdInput checks
		/// it before inputResult_, so a re-search takes priority over any other result.
		/// </summary>
		private SysCommandRequest cmdRequest_;
		//----------------------------
		private SimJsonPvPData jsonPvpData_;
		private SimJsonPvPBattleHunter jsonPvpBattleHunter_;
		/// <summary>
		/// The request in flight. It is replaced on each retry or re-search, and its jsonResult is
		/// copied into jsonPvpBattleHunter_ only on success.
		/// </summary>
		private SimSeqHttpRequestPvPBattleHunter	requestPvpBattleHunter_;

		/// コンストラクタ
		/// @param	jsonPvpData	情報
		public SimPvpMatchingWindow(SimJsonPvPData jsonPvpData)
		{
			jsonPvpData_ = jsonPvpData;
		}
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText( "title_pvp_matching" );
			// The first fetch starts here, before cmdCreate runs, and asks for the current
			// opponent list rather than a new search.
			requestPvpBattleHunter_ = new SimSeqHttpRequestPvPBattleHunter(){isSearch = false};
			view_ = new SimPvpMatchingView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch(phase)
			{
				case 0:
					if(!requestPvpBattleHunter_.request.isDone)
						break;
					if ( requestPvpBattleHunter_.isFail ) {	// エラーのとき
						// A failed fetch is retried with a fresh request while phase stays 0, so
						// the window keeps polling until a fetch succeeds.
						requestPvpBattleHunter_ = new SimSeqHttpRequestPvPBattleHunter(){isSearch = false};
					} else {
						jsonPvpBattleHunter_ = requestPvpBattleHunter_.jsonResult;
						if ( view != null )			WaitCommand( view, view.cmdCreate, jsonPvpData_, jsonPvpBattleHunter_ );
						phase++;
					}
					break;
				case 1:
					Done();
					break;
			}
		}

		/// 入力コマンド
		public override void cmdInput()
		{
			switch(phase){
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
		
				addCallback_();// コールバック登録
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
		
			case 1:
				if ( cmdRequest_ != null ) {
					// The phase becomes 101 after the increment below. Case 101 jumps back to case
					// 0 once WaitRequest returns, which registers the handlers again so the
					// refreshed opponent buttons respond.
					phase = 100;
					removeCallback_();	// コールバック除去
					SimUIManager.EndAcceptButtonPress();
				
					WaitRequest(cmdRequest_);
					phase++;
					break;
				}

				if ( inputResult_ == null ) {
					inputResult_ = SimUIManager.inputResult;
					if ( inputResult_ == null ) {
						break;
					}
				}
			
				// Handlers are removed and button acceptance is ended before leaving, so no later
				// press can overwrite the result.
				removeCallback_();	// コールバック除去
				SimUIManager.EndAcceptButtonPress();
			
				Done(inputResult_);		// ウィンドウを抜けて、遷移する
			
			break;
			
			case 101:
				goto case 0;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10132);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public void cmdReSearch()
		{
			switch(phase)
			{
			case 0:
				//ダイアログ表示
				WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("pvp_research_gold",jsonPvpBattleHunter_.searchGold)));
				phase++;
				break;
			case 1:
				// Only a dialog result of 2 starts the new search. Any other answer ends the
				// command with no gold spent and the list unchanged.
				if((int)lastRequest.result == 2)
				{
					requestPvpBattleHunter_ = new SimSeqHttpRequestPvPBattleHunter(){isSearch = true};
					phase++;
				}
				else
				{
					Done();
				}
				break;
			case 2:
				if(!requestPvpBattleHunter_.request.isDone)
					break;

				// On failure, both the old opponent list and the player's gold are left untouched.
				if(requestPvpBattleHunter_.isFail)
				{
					// エラーのとき
					Done();
				}
				else
				{
					//ゴールド使用
					SimParamManager.jsonHome.userParam.gold -= jsonPvpBattleHunter_.searchGold;
					SimUserParamUtil.ApplyToUI();

					// The gold is deducted before this swap, so the amount charged is the previous
					// result's searchGold, the same amount quoted in the dialog. The new result's
					// searchGold becomes the cost of the next re-search.
					jsonPvpBattleHunter_ = requestPvpBattleHunter_.jsonResult;
					if(view_ != null )
					{
						view_.pvpSearch.Setup(jsonPvpBattleHunter_);
					}
					Done();
				}
				break;
			}
		}

		private void addCallback_()
		{
			for(int n=0;n<jsonPvpBattleHunter_.battleHunterData.Length;n++)
			{
				// Each button gets its opponent's index as buttonNo, which the handlers use to
				// index battleHunterData. The view must therefore hold at least as many
				// batteHunter entries as there are opponents.
				view_.pvpSearch.batteHunter[n]._buttonFormation.buttonNo = n;
				view_.pvpSearch.batteHunter[n]._buttonFormation.onPressOn +=OnPressFormation;
				view_.pvpSearch.batteHunter[n]._buttonBattle.buttonNo = n;
				view_.pvpSearch.batteHunter[n]._buttonBattle.onPressOn +=OnPressBattle;
			}
			view_.pvpSearch.buttonReSearch.onPressOn +=OnPressReSearch;
			view_.buttonMenuSub.onPressOn +=OnPressSub;
		}

		private void removeCallback_()
		{
			for(int n=0;n<jsonPvpBattleHunter_.battleHunterData.Length;n++)
			{
				view_.pvpSearch.batteHunter[n]._buttonFormation.onPressOn -=OnPressFormation;
				view_.pvpSearch.batteHunter[n]._buttonBattle.onPressOn -=OnPressBattle;
			}
			view_.pvpSearch.buttonReSearch.onPressOn -=OnPressReSearch;
			view_.buttonMenuSub.onPressOn -=OnPressSub;
		}

		private void OnPressFormation(int buttonNo)//編成ボタン
		{
			int hunterId = jsonPvpBattleHunter_.battleHunterData[buttonNo].id;
			// Next pushes the formation window for the chosen opponent, passing that opponent's
			// formation and id.
			inputResult_ = new SimWindowInputResult(){changeType = SimWindowChangeType.Next,nextWindow = new SimPvpFormationWindow(jsonPvpBattleHunter_.battleHunterData[buttonNo].formation,hunterId)};
		}

		private void OnPressBattle(int buttonNo)//戦闘ボタン
		{
			SimJsonPvPBattleHunterData data = jsonPvpBattleHunter_.battleHunterData[buttonNo];
			inputResult_ = new SimWindowInputResult(){changeType = SimWindowChangeType.Next,nextWindow=new SimPvpQuestDetailWindow(data,jsonPvpBattleHunter_.questId)};
		}

		private void OnPressReSearch(int buttonNo)//検索ボタン
		{
			// This only records the parallel request. cmdInput sees it on its next frame, removes
			// the handlers and waits for it to finish.
			cmdRequest_ = SelfCommandParallel(cmdReSearch);
		}

		private void OnPressSub(int buttonNo)//情報ボタン
		{
			SimJsonPvPBonusData[] monsterBonus = SimParamManager.jsonPvPHome.monsterBonus;
			SimJsonPvPBonusData[] equipBonus = SimParamManager.jsonPvPHome.equipBonus;

			// Open, unlike the Next used by the other handlers, shows the bonus dialog. buttonNo
			// is ignored, and both bonus lists come from the cached PvP home data.
			inputResult_ = new SimWindowInputResult(){changeType = SimWindowChangeType.Open,nextWindow=new SimPvPBonusDialogWindow(equipBonus,monsterBonus)};
		}
	}
}
