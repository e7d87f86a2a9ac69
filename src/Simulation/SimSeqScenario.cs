/*
 * Runs one scenario as a sequence. The scenario text comes either from the constructor or from a
 * numbered resource loaded asynchronously. Once the text is ready, the sequence creates the talk
 * controller at the bottom anchor and hands it to the executer with a talk procedure. It waits for
 * the executer to finish, then releases the talk controller. It ends with the talk controller's
 * event transition as its result. Callers may add procedures through AddProcedure before the entry
 * phases reach execution.
 */
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// シナリオ実行シーケンス。リソースに入っているシナリオを読み込み、シナリオ終
    /// 了時にシーケンス終了する。
    /// </summary>
	public class SimSeqScenario : DRAROTEC.SysSequenceBase
	{
        /// <summary>
        /// Created in both constructors, so AddProcedure and the executer property are usable
        /// straight after construction; OnDestroy destroys it and sets it to null.
        /// </summary>
        private SimScenarioExecuter    executer_;      // シナリオ実行クラス
        private SimCtrlTalk            ctrlTalk_;      // ATLAS会話制御クラス
        /// <summary>
        /// Only used when scenario_ is empty, that is, after the int constructor.
        /// </summary>
        private int                    scenarioId_;    // シナリオＩＤ
		private string                 scenario_;      // シナリオが格納された文字列
        /// <summary>
        /// Held only between starting the load and its completion; cleared once the text has been
        /// taken.
        /// </summary>
        private DRAROTEC.SysResourceRequest resRequest_;    // リソースリクエストクラス
		
        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="scenarioId">シナリオのID</param>
		public SimSeqScenario(int scenarioId) : base()
		{
			scenarioId_ = scenarioId;
            executer_   = new SimScenarioExecuter();
		}

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="scenario">シナリオ文字列</param>
        public SimSeqScenario(string scenario) : base()
		{
            scenario_ = scenario;
            executer_ = new SimScenarioExecuter();
		}
		
        /// <summary>
        /// 選択ジャンプを返却
        /// </summary>
        /// <param name="eventTransition">選択肢ジャンプID</param>
        /// <returns>選択ジャンプ</returns>
        public static SimWindowInputResult ToInputResult(int eventTransition)
		{
			// Wraps a choice-jump number into an input result through the banner helper, with null
			// as its second argument.
			return SimBannerUtil.GetJumpResult(eventTransition, null);
		}
		
        /// <summary>
        /// シナリオ手続きを加える
        /// </summary>
        /// <param name="proc">シナリオ手続き</param>
        public void AddProcedure(SimScenarioProcedure proc)
		{
            executer_.AddProcedure(proc);
		}
		
        /// <summary>
        /// シナリオ実行クラス
        /// </summary>
		public SimScenarioExecuter executer
		{
			get { return executer_; }
		}

        // シーケンスのエントリ
        protected override void cmdEntry()
        {
            // Phases run in order: optional load, talk creation, execution, talk release, finish.
            // The switch is reached again after each wait.
            switch (phase)
            {
                // シナリオ文字列が無いなら、ロードを実行
                case 0:
                    // With the string constructor the text is already set, so no load is started
                    // and the ID is never read.
                    if( DRAROTEC.SysStringExtension.IsNullOrEmpty(scenario_) ) {
                        SelfCommand(cmdLoad, scenarioId_);
                    }
                    phase++;
                    break;
                // ATLAS会話初期化
                case 1:
                    ctrlTalk_ = new SimCtrlTalk(DRAROTEC.SysUIAnchorType.Bottom);
                    WaitCommand(ctrlTalk_, ctrlTalk_.cmdCreate);
                    phase++;
                    break;
                // シナリオ実行
                case 2:
                    // The talk controller has to be assigned before the talk procedure and
                    // execution, because both work through this executer.
                    executer_.talk = ctrlTalk_;
                    executer_.AddProcedure(new SimScenarioProcedureTalk(executer_));
                    WaitCommand(executer_, executer_.cmdExecute, scenario_);
                    phase++;
                    break;
                // ATLAS会話終了
                case 3:
                    WaitCommand(ctrlTalk_, ctrlTalk_.cmdRelease);
                    phase++;
                    break;
                // 正常終了
                case 4:
                    // The result passed on is whatever transition the talk controller holds after
                    // the scenario, for example a choice made during the talk.
                    Done(ctrlTalk_.eventTransition);
                    break;
            }
        }

        // シナリオロードのコマンド
        private void cmdLoad()
        {
            // The ID comes through the command arguments given by SelfCommand, not from the field.
            int scenarioId = (int)args[0];
            switch (phase)
            {
                // リソースリクエスト
				case 0:
					// The ID is zero-padded to six digits; ID 42 gives
					// "Assets/Scenario/out/sc000042.txt".
					resRequest_ = DRAROTEC.SysResourceLoader.Load(DRAROTEC.SysStringExtension.FormatString("Assets/Scenario/out/sc{0:D6}.txt", scenarioId), DRAROTEC.SysResourceLoadType.Async, false);
					phase++;
					break;
				// ロード
				case 1:
					// While the request is pending the case returns without advancing, so the
					// request is polled again on later calls.
					if (!resRequest_.isDone) { break; }

					// ロード完了
					scenario_       = (resRequest_.asset as TextAsset).text;
					resRequest_	    = null;
					Done(null);
					break;
            }
        }

        // シーケンスの破棄
        protected override void OnDestroy()
        {
            // Both objects are released here even if the sequence is destroyed partway, for
            // example during execution.
            if (executer_ != null)
            {
                executer_.Destroy();
                executer_ = null;
            }
            if (ctrlTalk_ != null)
            {
                ctrlTalk_.Destroy();
                ctrlTalk_ = null;
            }
            base.OnDestroy();
        }
	}
}
