/*
 * Runs the host-side entry into a multiplayer room from a tapped link: it sets
 * SimSNSHandler.restart, asks the server to start the battle for SimSNSHandler.tap_mid, and
 * branches on the reply. A live room becomes the first window as a SimQuestRoomWindow. An expired
 * room fades, shows a confirmation and returns to the home quest window. A failed request fades
 * and returns home with no message. Each branch is a run of phases: a phase that waits on a
 * sequence or request advances phase, and the next phase reads the outcome through lastRequest.
 */
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// シミュレーション：マルチプレイ.
	/// </summary>
	public class SimSeqURLMultiHost : SysSequenceBase {
		SimJsonURLMultiBattleStart jsonMultiStart_;

		SysCommandRequest request_;

		public SimSeqURLMultiHost() : base(new object[0])
		{
		}
		
		/// <summary>
		/// コマンドエントリー
		/// </summary>
		protected override void cmdEntry() {
			switch( phase ){
			case 0:
				phase = 0;
				SimSNSHandler.restart = true;
				WaitSequence( new SimSeqHttpRequestURLMultiBattleStart() { mid = SimSNSHandler.tap_mid, clientRec = 0 } );
				++phase;
				break;
			case 1:
				// Expiry is checked before failure, so a reply flagged expired always takes the
				// dialog path.
				jsonMultiStart_ = (SimJsonURLMultiBattleStart)lastRequest.result;
				if (jsonMultiStart_.expired) {
					goto case 100;
				}
				if( SimHttpUtil.IsFail (lastRequest) ){
					goto case 200;
				}

				SimParamManager.callOtherScene.callFrom = SimCallFrom.Battle;
				// maxPlayer takes the first entry of the quest's multi array, or 0 when that array
				// is empty; for example multi = {4} gives 4.
				request_ = SimWindowManager.SetFirstWindow( 
					new SimQuestRoomWindow(
						jsonMultiStart_.questData,
						new SimQuestRoomInfo() {
							questId = jsonMultiStart_.questId,
							deckId = jsonMultiStart_.deckNo,
							msHost = jsonMultiStart_.msHost,
							msPort = jsonMultiStart_.msPort,
							isLocked = jsonMultiStart_.isPassword,
							keyword = jsonMultiStart_.password,
							maxPlayer = jsonMultiStart_.questData.QuestQualifyData.multi.Length > 0 ? jsonMultiStart_.questData.QuestQualifyData.multi [0] : 0,
							comment = jsonMultiStart_.comment,
							requirementId = jsonMultiStart_.requirement,
							auto = jsonMultiStart_.auto,
							continueLimit = jsonMultiStart_.continueLimit,
							superMulti = jsonMultiStart_.superMulti,
							superMultiMessage = jsonMultiStart_.superMultiMessage
						},
						true
					),
					SimMenuButtonSelect.NotChange
				);
				WaitRequest( request_ );
				++phase;
				break;

			case 2:
				Done( null );
				return;

			case 100:
				// goto case 100 arrives with phase still at 1, so phase is set here and the
				// following ++phase lands on 101; case 200 does the same for the failure path.
				phase = 100;
				WaitSequence( new SysSeqFadeClear( 0.2f ) );
				++phase;
				break;
			case 101:
				WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "url_multi_room_expired" ), SysUIPanelId.Dialog ) );
				++phase;
				break;
			case 102:
				request_ = SimWindowManager.SetFirstWindow( 
					new SimHomeQuestWindow(
						null
					),
					SimMenuButtonSelect.Home
				);
				WaitRequest( request_ );
				++phase;
				break;
			case 103:
				Done( null );
				return;

			case 200:
				phase = 200;
				WaitSequence( new SysSeqFadeClear( 0.2f ) );
				++phase;
				break;
			case 201:
				request_ = SimWindowManager.SetFirstWindow( 
					new SimHomeQuestWindow(
						null
					),
					SimMenuButtonSelect.Home
				);
				WaitRequest( request_ );
				++phase;
				break;
			case 202:
				Done( null );
				return;
			}
		}
	}
}
