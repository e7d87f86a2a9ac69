/*
 * Shows the result of one contest quest battle: the constructor keeps the result, and OnInitialize
 * reads the battle parameters and starts a contest-top request. cmdCreate polls the request and
 * rebuilds it on failure, builds the view, fills it in setupScreen_, and waits for the background
 * texture. cmdShow runs the base show and then cmdRoot1, which fades, plays the open animation,
 * waits briefly and then waits for a touch. setupScreen_ shows the greater of the new score and
 * the stored high score as the best, and turns on the high-score marker only when the new score is
 * higher. cmdRelease waits for a stop-capturing sequence before the base release.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    // コンテストクエストリザルトデータ.
    public class SimContestResultWindow : SimWindowBase
	{
		private SimContestResultView view_;
		
		private SimWindowInputResult inputResult_;
		/// <summary>
		/// Transition taken in phase 100 after a dialog; phase 101 finishes with it when it is not
		/// null.
		/// </summary>
		private SimWindowInputResult dialogResult_;
		
		// ローカル.
		private SimJsonContestQuestResultData contestQuestResult_;		// コンテストクエスト戦闘結果.
		private SimJsonGvGQuestData questData_;							// クエストデータ.
		private SimBattleParameter battleParameter_;					// バトルパラメータ.
		/// <summary>
		/// Built in OnInitialize and replaced after a failure; cmdCreate phase 0 reads it.
		/// </summary>
		private SimSeqHttpRequestContestTop httpRequest_;				// コンテストTopリクエスト.
		private SimJsonContestTop jsonData_;							// コンテストJsonデータ.



		// ■-----------------------------------------------------------------
		// ◇ 【コンストラクタ】
		// SimWindowContestResultパラメータ.
		// @ param : contestQuestResult	コンテストクエスト戦闘結果.
		//
	    public SimContestResultWindow(SimJsonContestQuestResultData contestQuestResult) 
		{
			// ローカルにドロップ.
			contestQuestResult_ = contestQuestResult;
		}
		// SimWindowContestResultパラメータ.
		// ■-----------------------------------------------------------------

		

		// ■-----------------------------------------------------------------
		// ◇ 【override：初期化処理】
		//
	    public override SimViewBase OnInitialize()
		{
			// ローカルパラメータ取得.
			battleParameter_ = SimParamManager.battleParameter;

			// The request starts here so that cmdCreate's first call can already poll it.
			httpRequest_ = new SimSeqHttpRequestContestTop();
			// ViewContestResultを生成.
			view_ = new SimContestResultView();
			// ViewContestResultを戻り値として返す.
			return view_;
		}
        // ■-----------------------------------------------------------------



		// ■-----------------------------------------------------------------
		// ◇ 【override:表示制御後回し　更新用コマンド】ス
		//
		public override void cmdCreate()
		{
			switch(phase) 
			{
				case 0:
					// シーケンス通信完了をチェック.
					if (!httpRequest_.request.isDone) {
                        // Phase stays 0 until the request reports done.
                        break;
                    }
                    // (パラメータを取得)通信に失敗した場合はやり直し.
                    if (httpRequest_.isFail) {
                        // リクエスト作成.
                        httpRequest_ = new SimSeqHttpRequestContestTop();
                        // Breaking keeps phase 0, so the next call polls the new request.
                        break;
                    }
                    // setupScreen_ reads the quest task message and the rank numbers from this
                    // data.
                    jsonData_ = httpRequest_.jsonResult;
					// Viewのコマンドをセット.
					WaitCommand(view_, view_.cmdCreate);
					phase++;
					break;

				case 1:
					// Sets the texture file name, which starts the texture loader that phase 2
					// waits on.
					setupScreen_();
					phase++;
					break;

				case 2:
					// Create finishes only after the background texture named in setupScreen_ has
					// loaded.
					if (view_.texLoader.isBusy) {
                        break;
                    }

                    Done();
                    break;
            }
		}
		// ■-----------------------------------------------------------------
		
		
		
		// ■-----------------------------------------------------------------
		// ◇ 【override:表示制御後回し　更新用コマンド】画面破棄時に呼ばれる
		//
		public override void cmdRelease()
		{
			switch(phase)
			{
			case 0:
				// The sequence created here must finish before the base release runs in phase 1.
				WaitSequence(new SimSeqLobiStopCapturing());
				phase++;
				break;

			case 1:
				SelfCommand(base.cmdRelease, args);
				phase++;
				break;
				
			case 2:
				Done();
				break;
			}
		}
		// ■-----------------------------------------------------------------



		// ■-----------------------------------------------------------------
		// ◇ 【override:コンテナ表示コマンド】
		//
		public override void cmdShow()
		{
			switch(phase) 
			{
				case 0:
					// The base show runs first, and the opening effect in cmdRoot1 only after it.
					SelfCommand( base.cmdShow , args );
					phase++;
					break;

				case 1:
					// cmdRoot1 uses its own phase counter, and cmdShow moves to phase 2 once it is
					// done.
					SelfCommand( cmdRoot1 );
					phase++;
					break;

				case 2:
					Done();
					break;
			}
		}

		// ルートレイヤー1.
		void cmdRoot1() 
		{
			switch(phase) 
			{
				case 0:
					// 現在の画面をフェードアウト.
					WaitSequence(new SysSeqFadeClear(0.2f));

					// リザルトウィンドウオープン.
					view_.contestResult.animOpen.PlayForward();

					phase++;
					break;

				case 1:
					// A 0.15 second pause after the fade and the start of the open animation,
					// before touches are checked.
					WaitSequence(new SimSeqWaitForSeconds(0.15f));
					phase++;
					break;

				// Phase stays 2 until a touch begins, so the result stays up until the player
				// taps.
				case 2:
					// タッチイベント開始待ち.
					if (!SimTouch.isTouchBegin) {
                        break;
                    }

					Done();
					break;
			}
		}
		// ■-----------------------------------------------------------------


		// ■-----------------------------------------------------------------
		// ◇ 【override:入力制御　更新用コマンド】
		//
		public override void cmdInput()
		{
			switch(phase) 
			{
				case 0:
					// Case 0 is also re-entered from case 101 after phase is reset.
					phase = 0;
					inputResult_ = null;
					dialogResult_ = null;
					
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;

				// Builds an Exit transition, so this case completes on its first run.
				case 1:
                    // 画面遷移 - 「結果画面トップへ」.
                    inputResult_ = new SimWindowInputResult {
                        // 切り替え先画面タイプ.
                        changeType = SimWindowChangeType.Exit
                    };
                    if (inputResult_ == null) {
                        // 画面遷移コマンドに遷移先画面パラメータがセットされていたら取得.
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null) {
                            break;
                        }
                    }


					// Button handling ends before Done hands over the transition.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					break;

				case 100:
					// dialogResult_ falls back to SimUIManager.inputResult; while both are null
					// the break keeps phase 100 polling.
					phase = 100;
					{
						if(dialogResult_ == null) {
							// ダイアログを消したのでもう一度コマンドを取得する.
							dialogResult_ = SimUIManager.inputResult;
							if (dialogResult_ == null) {
								break;
							}
						}
						
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
					}
					phase++;
					break;
					
				// A transition from the dialog ends input with it; otherwise input starts over
				// from phase 0 in the same call.
				case 101:
					// 通信エラー以外は元に戻す.
					if(dialogResult_ != null) {
						Done(dialogResult_);
					}
					else {
						phase = 0;
						cmdInput();
					}
					break;
			}
		}
		// ■-----------------------------------------------------------------
		
		
		// コールバックを追加.
		private void addCallback_() 
		{
		}
		
		// コールバックを削除.
		private void removeCallback_() 
		{
		}


	    // 画面情報をセットアップ.
	    private void setupScreen_() 
		{
			// 画面テクスチャセット.
			view_.texLoader.filename = string.Format("Assets/DLC/2DTextures/BackGroundsResult/{0}.psd", SimParamManager.battleParameter.battleData.bgTexture);

            // コンテストクエスト名.
            view_.contestResult.labelQuest.text = battleParameter_.questName;

            // コンテストタスク.
            view_.contestResult.labelTask.text = jsonData_.questData.message;

            // 獲得ポイント.
            view_.contestResult.labelScore.text = SysTextData.GetText("compe_point", contestQuestResult_.score.ToString());

            // 獲得スコア.
            for (int i = 0; i < view_.contestResult.scoreNormal.Length; i++) {
                // Slots past the end of the result's entries are hidden; with 4 slots and 2
                // entries, slots 0 and 1 are filled and 2 and 3 turned off, so goScoreNormal needs
                // at least as many elements as scoreNormal.
                if (i < contestQuestResult_.normal.Length) {
                    // The icon id is padded to eight digits, so id 42 names score_00000042.png.
                    view_.contestResult.scoreNormal[i].icon.filename = string.Format("Assets/DLC/2DTextures/Score_Icon/score_{0:D8}.png", contestQuestResult_.normal[i].iconId);
                    view_.contestResult.scoreNormal[i].name.text =  contestQuestResult_.normal[i].name;
                    view_.contestResult.scoreNormal[i].param.text =  contestQuestResult_.normal[i].param;
                    view_.contestResult.scoreNormal[i].score.text =  SysTextData.GetText("compe_point", contestQuestResult_.normal[i].score.ToString());
                }
                else {
                    // The slot's GameObject at the same index is switched off in place of filling
                    // its labels.
                    view_.contestResult.goScoreNormal[i].SetActive(false);
                }
            }

            // ハイスコア更新演出.
            view_.contestResult.goScoreUpdate.SetActive(contestQuestResult_.score > contestQuestResult_.highscore);

            // ベストポイント.
            view_.contestResult.labelBestScore.text = SysTextData.GetText("compe_point", contestQuestResult_.score > contestQuestResult_.highscore ? contestQuestResult_.score.ToString() : contestQuestResult_.highscore.ToString());
            // 現在の順位.
            view_.contestResult.labelNowRank.text = SysTextData.GetText("compe_rank", strZeroHyphen(jsonData_.ranking));
            // 次の順位.
            view_.contestResult.labelNextScore.text = SysTextData.GetText("compe_point", strZeroHyphen(jsonData_.nextScore));
            // 必要ポイント.
            view_.contestResult.labelNextRank.text = SysTextData.GetText("compe_rank", strZeroHyphen(jsonData_.nextRanking));

            // アニメ停止.
            view_.contestResult.animOpen.Stop();

	    }

	    /// <summary>
	    /// Zero or less shows as "-", so a rank of 0 reads "-" and 12 reads "12"; it is used for
	    /// the current rank, the next score and the next rank.
	    /// </summary>
	    private string strZeroHyphen(int num) {
	        return (num > 0) ? num.ToString() : "-";
	    }

	}
}
