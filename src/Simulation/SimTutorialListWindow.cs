/*
 * Shows the battle tutorial list and turns a tapped entry into a tutorial battle setup. cmdInput
 * hooks each cell's click to OnClickCell and polls for input. A click starts cmdBattle in parallel
 * with a 1-based quest number, and cmdInput then detaches the callbacks and waits on that command.
 * cmdBattle fetches the battle parameters from the server and stores them in SimParamManager along
 * with the quest name and call origin. It then reshapes the monster sets and finishes with an Exit
 * result, which cmdInput passes on.
 */
namespace Simulation {
	/// <summary>
	/// シミュレーション：チュートリアルリスト画面.
	/// </summary>
	public class SimTutorialListWindow : SimWindowBase {
		SimTutorialListView view_;
		SimWindowInputResult inputResult_;
		DRAROTEC.SysCommandRequest cmdRequest_;

		/// <summary>
		/// Initializes a new instance of the <see cref="Simulation.SimTutorialListWindow"/> class.
		/// </summary>
		public SimTutorialListWindow() {
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize(){
			menuTitle = DRAROTEC.SysTextData.GetText ("title_battle_tutorial");

			view_ = new SimTutorialListView ();

			return view_;
		}

		/// <summary>
		/// 入力.
		/// </summary>
		public override void cmdInput(){
			switch( phase ){
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_ ();
				SimUIManager.BeginAcceptButtonPress ();
				++phase;
				break;
			
			case 1:
				// OnClickCell sets cmdRequest_, and it is checked before UI input, so a tapped
				// cell wins over a pending UI result.
				if( cmdRequest_ != null ){
					goto case 100;
				}
				if( inputResult_ == null ){
					inputResult_ = SimUIManager.inputResult;
					if( inputResult_ == null ){
						// Leaving phase at 1 makes the next call poll again.
						break;
					}
				}
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				Done (inputResult_);
				break;
				
				case 100:
				phase = 100;
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				WaitRequest (cmdRequest_);
				++phase;
				break;
			
			case 101:
				// Only cmdBattle's Exit result ends the window; any other outcome goes back to
				// case 0, which clears state and re-attaches the callbacks removed in case 100.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done (inputResult_);
					break;
				}
				goto case 0;
			}
		}
		
		/// <summary>
		/// コマンド：バトル.
		/// </summary>
		private void cmdBattle() {
			int buttonNo = (int)args [0];

			switch( phase ){
			case 0:
				WaitSequence( new SimSeqHttpRequestTutorialBattleParameter(){questId = buttonNo});
				++phase;
				break;

			case 1:
				string questName = string.Empty;
				string strDifficulty = string.Empty;

				// Quest 1 and any unlisted number use the first tutorial's name and its difficulty
				// text; quests 2 to 6 get only a name and leave strDifficulty empty.
				switch( buttonNo ){
				case 1:
				default:
					questName = DRAROTEC.SysTextData.GetText("option_battle_tutorial");
					strDifficulty = DRAROTEC.SysTextData.GetText("option_battle_tutorial_difficulty");
					break;
				case 2:
					questName = DRAROTEC.SysTextData.GetText("option_battle_tutorial02");
					break;
				case 3:
					questName = DRAROTEC.SysTextData.GetText("option_battle_tutorial03");
					break;
				case 4:
					questName = DRAROTEC.SysTextData.GetText("option_battle_tutorial04");
					break;
				case 5:
					questName = DRAROTEC.SysTextData.GetText("option_battle_tutorial05");
					break;
				case 6:
					questName = DRAROTEC.SysTextData.GetText("option_battle_tutorial06");
					break;
				}

				SimParamManager.battleParameter = new SimBattleParameter() {
					battleData = ((SimJsonTutorialBattleParameter)lastRequest.result).battleParameter,
					questName = questName,
					strDifficulty = strDifficulty
				};

				SimParamManager.callOtherScene = new SimCallOtherScene() {
					callFrom = SimCallFrom.TutorialBattle,
					questId = buttonNo
				};

				// Monster set 0 is emptied for every listed quest. For quests 2 to 6, a single
				// server set is first moved to index 1 behind a new empty set, so {A} becomes
				// {empty, A}; with two or more sets, set 0's monsters are simply cleared.
				switch( buttonNo ){
				case 1:
					SimParamManager.battleParameter.battleData.battleMonsterSet[0].monster = new SimJsonBattleMonsterData[0] ;
					break;
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
					if (SimParamManager.battleParameter.battleData.battleMonsterSet.Length == 1) {
						var array = new SimJsonBattleMonsterSet[2];
						array [0] = new SimJsonBattleMonsterSet ();
						array [1] = SimParamManager.battleParameter.battleData.battleMonsterSet [0];
						SimParamManager.battleParameter.battleData.battleMonsterSet = array;
					} 
					SimParamManager.battleParameter.battleData.battleMonsterSet[0].monster = new SimJsonBattleMonsterData[0] ;
					break;
				}

				Done( new SimWindowInputResult() {
					changeType = SimWindowChangeType.Exit
				} );
				break;
			}
		}

		/// <summary>
		/// コールバックを追加.
		/// </summary>
		private void addCallback_() {
			foreach( var cell in view_.cells ){
				cell.button.onClick += OnClickCell;
			}
		}
		
		/// <summary>
		/// コールバックを削除.
		/// </summary>
		private void removeCallback_() {
			foreach( var cell in view_.cells ){
				cell.button.onClick -= OnClickCell;
			}
		}
		
		/// <summary>
		/// OnClickCellイベントハンドラ.
		/// </summary>
		private void OnClickCell( int buttonNo ){
			// Cell indices start at 0 while quest ids start at 1, so the first cell (0) requests
			// quest 1.
			cmdRequest_ = SelfCommandParallel (cmdBattle, buttonNo + 1);
		}
	}
}
