/*
 * Handles scenario lines by their first field. The constructor maps command names to handler
 * commands, and Procedure starts the matching one with the whole line as its argument, or returns
 * null for names it does not know. A line with an empty first field is a normal talk line, sent to
 * the 2D or 3D handler by the current talk mode. Talk handlers set up the picture or puppet and
 * the balloon, show and log the text, then wait for a background tap, the skip button or the log
 * button. Other commands drive audio, screen shake, waits, pictures, tutorial areas, dialogs and
 * mode changes through the executer's talk object.
 */
using UnityEngine;
using DRAROTEC;
using System;
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// Talk
	/// </summary>
	public class SimScenarioProcedureTalk : SimScenarioProcedure
	{
		// ワーキング変数
		private SimCtrlTalkPlane        plane_;
		/// <summary>
		/// Set by the button callbacks, cleared before each subscription, and polled by the talk
		/// handlers.
		/// </summary>
		private bool                    pressBG_;
		private bool                    pressSkip_;
		private bool                    pressLog_;
		/// <summary>
		/// Seconds elapsed in the running cmdShake.
		/// </summary>
		private float                   counter_;
		private SysSequenceBase         sequenceBase_;

		// Func関係
		private Dictionary<string, Action> funcs_ = new Dictionary<string, Action>();
		
		// コンストラクタ
		public SimScenarioProcedureTalk(SimScenarioExecuter executer) : base(executer)
		{
			// An empty first field is the key for normal talk lines.
			funcs_.Add(string.Empty ,            cmdNormalTalk);
			funcs_.Add("End",                    cmdEnd);
			funcs_.Add("Goto",                   cmdGoto);
			funcs_.Add("PlayBGM",                cmdPlayBGM);
			funcs_.Add("StopBGM",                cmdStopBGM);
			funcs_.Add("PlaySE",                 cmdPlaySE);
			funcs_.Add("StopSE",                 cmdStopSE);
			funcs_.Add("Shake",                  cmdShake);
			funcs_.Add("Wait",                   cmdWait);
			funcs_.Add("SkipEnable",             cmdSkipEnable);
			funcs_.Add("SkipDisable",            cmdSkipDisable);
			funcs_.Add("InvisibleBG",            cmdInvisibleBG);
			funcs_.Add("BalloonPos",             cmdBalloonPos);
			funcs_.Add("PictureShow",            cmdPictureShow);
			funcs_.Add("PictureHide",            cmdPictureHide);
			funcs_.Add("TouchWait",              cmdTouchWait);
			funcs_.Add("AreaCreate",             cmdAreaCreate);
			funcs_.Add("AreaShow",               cmdAreaShow);
			funcs_.Add("AreaAdd",                cmdAreaAdd);
			funcs_.Add("AreaDisplay",            cmdAreaDisplay);
			funcs_.Add("AreaDestroy",            cmdAreaDestroy);
			funcs_.Add("DialogCreate",           cmdDialogCreate);
			funcs_.Add("TalkMode2D",             cmdTalkMode2D);
			funcs_.Add("TalkMode3D",             cmdTalkMode3D);
		}

		/// <summary>
		/// 処理を実行する
		/// </summary>
		public override SysCommandRequest  Procedure(string[] line)
		{
			Action action;
			// Exact, case-sensitive match on the first field; labels and other unknown names
			// return null, so the executer just moves on.
			if (funcs_.TryGetValue(line[0], out action)) {
				// The line is passed as one object, so handlers read the whole field array from
				// args[0].
				return Command(action, (object)line);
			}
			return null;
		}

		/// <summary>
		/// シナリオを進める
		/// </summary>
		public void cmdNormalTalk()
		{
			if (executer.talk.talkMode == SimTalkMode.Mode2D) {
				// Forwards the same args and finishes at once; the talk work runs in the started
				// command.
				SelfCommand(cmdNormalTalk2D, args);
			}
			else {
				SelfCommand(cmdNormalTalk3D, args);
			}
			this.Done();
		}

		/// <summary>
		/// 2dシナリオを進める.
		/// </summary>
		public void cmdNormalTalk2D()
		{
			var line       = (string[])args[0];
			// Missing trailing fields default to empty text or 0, and empty numeric fields read as
			// 0. For example ",Hi,Speaker,1,,,2,3" gives chara 1, no motion, no balloon, pause 2
			// and face 3.
			string message = (line.Length < 2) ? string.Empty : line[1];
			string speaker = (line.Length < 3) ? string.Empty : line[2];
			int chara      = (line.Length < 4) ? 0            : (line[3].IsNullOrEmpty() ? 0 : int.Parse(line[3]));
			string motion  = (line.Length < 5) ? string.Empty : line[4];
			string ballon  = (line.Length < 6) ? string.Empty : line[5];
			int    pause   = (line.Length < 7) ? 0            : (line[6].IsNullOrEmpty() ? 0 : int.Parse(line[6]));
			int    face    = (line.Length < 8) ? 0            : (line[7].IsNullOrEmpty() ? 0 : int.Parse(line[7]));
			switch (phase) {
			case (0):
				phase = 0;	
				plane_ = null;
				// With no character, picture handling is skipped and the next call resumes at
				// phase 200.
				if (chara == 0) {
					phase = 200;
					break;
				}
				plane_ = executer.talk.GetPlane(chara);
				// A pause or face of 0 keeps the plane's current texture and skips loading.
				if (pause == 0 || face == 0) {
					goto case (100);
				}
				// Waits for the plane's load (and any fades) before the motion runs in phase 100.
				WaitCommand(plane_, plane_.cmdLoadTexture, chara, pause, face);
				phase = 100;
				break;

			case (100):
				phase = 100;
				if (!motion.IsNullOrEmpty()) {
					plane_.Play(motion);
				}
				goto case (200);

			case (200):
				phase = 200;
				if (!message.IsNullOrEmpty()) {
					// When there is text, planes showing the speaking chara are tinted normal and
					// put at depth 3; every other plane is grayed and put at depth 2.
					executer.talk.GetPlanes().ForEach(p => {
						if (p.chara == chara) {
							WaitCommand(p, p.cmdTweenWhite);
							p.depth = 3;
						}
						else {
							WaitCommand(p, p.cmdTweenGray);
							p.depth = 2;
						}
					});
				}
				if (!ballon.IsNullOrEmpty()) {
					SimTalkBalloonType balloonType;		// バルーンタイプ
					SimTalkPosition position;			// どこから降ってくるのか
					getBalloonInfo_(ballon, out balloonType, out position);
					executer.talk.balloon.ChangeBalloon(balloonType, position);
					// The background is enabled unless the balloon type parses to None.
					executer.talk.bg.isEnable = (balloonType != SimTalkBalloonType.None);
					
				}
				++phase;
				break;

			case (201):
				if (executer.talk.balloon.isAnimating) break;
				// Waits for the plane's motion only when the next line needs it, according to
				// isWaitAnimation.
				if (executer.isWaitAnimation() && plane_ != null && plane_.isPlaying) break;
				// A line with no text ends here, after any picture, motion and balloon changes.
				if (message.IsNullOrEmpty()) {
					this.Done();
					break;
				}

				// 読み込み終わったので実行
				message = SysTextData.Process(message);
				executer.talk.balloon.message = message;
				executer.talk.balloon.speaker = speaker;
				executer.talk.AddLog(new SimTalkLog() {
					message = message,
					speaker = speaker,
				});
				// The cursor is hidden when no later line shows text.
				executer.talk.balloon.isCursorDisplay = !executer.isLastMessage();
				executer.talk.balloon.buttonSkip.isDisplay = executer.skipEnable;
				executer.talk.balloon.buttonLog.isDisplay  = true;
				goto case (300);
				
			case (300):
				phase = 300;
				pressBG_		= false;
				pressSkip_		= false;
				pressLog_		= false;
				executer.talk.bg.buttonBG.onClick         += onPressBG_;
				executer.talk.balloon.buttonSkip.onClick  += onPressSkip_;
				executer.talk.balloon.buttonLog.onClick   += onPressLog_;
				// The buttons are subscribed first, then a 0.15 second wait runs before phase 301
				// starts polling.
				WaitSequence(new SimSeqWaitForSeconds(0.15f));
				++phase;
				break;

			case (301):
				// Handlers are removed before acting, so returning to phase 300 does not add them
				// twice. A background tap wins over skip, and skip wins over log.
				if (!pressBG_ && !pressSkip_ && !pressLog_) break;
				executer.talk.bg.buttonBG.onClick         -= onPressBG_;
				executer.talk.balloon.buttonSkip.onClick  -= onPressSkip_;
				executer.talk.balloon.buttonLog.onClick   -= onPressLog_;
				if (pressBG_) goto case(600);
				if (pressSkip_) goto case(500);
				if (pressLog_) goto case(400);
				goto case(300);

			case (400):
				phase = 400;
				WaitCommand(executer.talk, executer.talk.cmdShowTalkLog);
				++phase;
				break;

			case (401):
				goto case (300);

			case (500):
				phase = 500;
				WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("scenario_dialog_skip"), SysUIPanelId.Dialog));
				++phase;
				break;

			case (501):
				// Yes sets the executer's pressSkip, which makes it close before the next line
				// when skipping is allowed; no returns to waiting for input.
				if ((int)lastRequest.result == (int)SysUIDialogResult.PositiveTouched) {
					executer.pressSkip = true;
				}
				else {
					goto case(300);
				}
				goto case (600);

			case (600):
				// Clears the balloon and hides its buttons, completing the line.
				executer.talk.balloon.isCursorDisplay      = false;
				executer.talk.balloon.buttonSkip.isDisplay = false;
				executer.talk.balloon.buttonLog.isDisplay  = false;
				executer.talk.balloon.message = string.Empty;
				executer.talk.balloon.speaker = string.Empty;
				Done();
				break;
			}
		}

		/// <summary>
		/// 3dシナリオを進める.
		/// </summary>
		public void cmdNormalTalk3D()
		{
			// Reads fields 1 to 5 directly, without the length checks of the 2D handler.
			var line        = (string[])args[0];
			string message  = line[1];
			string speaker  = line[2];
			string puppetId = line[3];
			string motion   = line[4];
			string ballon   = line[5];

			switch (phase) {
			case (0):
				phase = 0;
				if (puppetId.IsNullOrEmpty()) {
					goto case(100);
				}

				// Puppet id 0 hides the puppet, the current id just shows it, and any other id
				// waits for a model change and then shows it in phase 1.
				int pId = int.Parse(puppetId);
				if (pId == 0) {
					executer.talk.puppet.isDisplay = false;
					goto case(100);
				}
				else if (executer.talk.puppetId == pId) {
					executer.talk.puppet.isDisplay = true;
					goto case(100);
				}

				// パペットを差し替える
				WaitCommand(executer.talk, executer.talk.cmdChangeModel, pId);
				++phase;
				break;

			case (1):
				executer.talk.puppet.isDisplay = true;
				goto case(100);
				
			case (100):
				phase = 100;
				if (!motion.IsNullOrEmpty()) {
					executer.talk.puppet.ChangeMotion(motion);
				}
				if (!ballon.IsNullOrEmpty()) {
					SimTalkBalloonType balloonType;		// バルーンタイプ
					SimTalkPosition position;			// どこから降ってくるのか
					getBalloonInfo_(ballon, out balloonType, out position);
					executer.talk.balloon.ChangeBalloon(balloonType, position);
					executer.talk.bg.isEnable = (balloonType != SimTalkBalloonType.None);
					
				}
				++phase;
				break;

			case (101):
				if (executer.talk.balloon.isAnimating) break;
				if (message.IsNullOrEmpty()) {
					this.Done();
					break;
				}

				// 読み込み終わったので実行
				message = SysTextData.Process(message);
				executer.talk.balloon.message = message;
				executer.talk.balloon.speaker = speaker;
				executer.talk.AddLog(new SimTalkLog() {
					message = message,
					speaker = speaker,
				});
				executer.talk.balloon.isCursorDisplay = !executer.isLastMessage();
				executer.talk.balloon.buttonSkip.isDisplay = executer.skipEnable;
				executer.talk.balloon.buttonLog.isDisplay  = true;
				goto case (200);
				
			case (200):
				phase = 200;
				pressBG_		= false;
				pressSkip_		= false;
				pressLog_		= false;
				executer.talk.bg.buttonBG.onClick         += onPressBG_;
				executer.talk.balloon.buttonSkip.onClick  += onPressSkip_;
				executer.talk.balloon.buttonLog.onClick   += onPressLog_;
				WaitSequence(new SimSeqWaitForSeconds(0.15f));
				++phase;
				break;

			case (201):
				// Same input handling as the 2D handler, with phase numbers shifted down by 100.
				if (!pressBG_ && !pressSkip_ && !pressLog_) break;
				executer.talk.bg.buttonBG.onClick         -= onPressBG_;
				executer.talk.balloon.buttonSkip.onClick  -= onPressSkip_;
				executer.talk.balloon.buttonLog.onClick   -= onPressLog_;
				if (pressBG_) goto case(500);
				if (pressSkip_) goto case(400);
				if (pressLog_) goto case(300);
				goto case(200);

			case (300):
				phase = 300;
				WaitCommand(executer.talk, executer.talk.cmdShowTalkLog);
				++phase;
				break;

			case (301):
				goto case (200);

			case (400):
				phase = 400;
				WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("scenario_dialog_skip"), SysUIPanelId.Dialog));
				++phase;
				break;

			case (401):
				if ((int)lastRequest.result == (int)SysUIDialogResult.PositiveTouched) {
					executer.pressSkip = true;
				}
				else {
					goto case(200);
				}
				goto case (500);

			case (500):
				executer.talk.balloon.isCursorDisplay      = false;
				executer.talk.balloon.buttonSkip.isDisplay = false;
				executer.talk.balloon.buttonLog.isDisplay  = false;
				executer.talk.balloon.message = string.Empty;
				executer.talk.balloon.speaker = string.Empty;
				Done();
				break;
			}
		}

		/// <summary>
		/// BGボタン
		/// </summary>
		private void onPressBG_(int buttonId)
		{
			pressBG_ = true;
		}

		/// <summary>
		/// スキップボタン
		/// </summary>
		private void onPressSkip_(int buttonId)
		{
			pressSkip_ = true;
		}

		/// <summary>
		/// ログボタン
		/// </summary>
		private void onPressLog_(int buttonId)
		{
			pressLog_ = true;
		}

		/// <summary>
		/// バルーン情報の取得
		/// </summary>
		private void getBalloonInfo_(string balloon, out SimTalkBalloonType balloonType, out SimTalkPosition position)
		{
			// The balloon field has the form "Type" or "Type_Position". Unknown parts are logged
			// and fall back to None, and a missing position is None.
			string[] split = balloon.Split(new char[]{ '_' });
			try {
				balloonType = (SimTalkBalloonType)Enum.Parse(typeof(SimTalkBalloonType), split[0]);
			}
			catch (Exception) {
				SysDebug.LogError("Unknown Balloon Type {0}", split[0]);
				balloonType = SimTalkBalloonType.None;
			}
			if (split.Length <= 1) {
				position = SimTalkPosition.None;
			}
			else {
				try {
					position = (SimTalkPosition)Enum.Parse(typeof(SimTalkPosition), split[1]);
				}
				catch (Exception) {
					SysDebug.LogError("Unknown Position {0}", split[1]);
					position = SimTalkPosition.None;
				}
			}
		}

		/// <summary>
		/// シナリ強制終了
		/// </summary>
		public void cmdEnd()
		{
			// The executer checks this flag before reading the next line and closes the scenario.
			executer.endScenario = true;
			this.Done();
		}

		/// <summary>
		/// 指定のラベルにジャンプ
		/// </summary>
		public void cmdGoto()
		{
			var line  = (string[])args[0];
			string name = line[1];
			// The executer moves line_ to the label line, so the line after the label runs next.
			executer.Goto(name);
			this.Done();
		}

		/// <summary>
		/// BGMを再生する
		/// </summary>
		public void cmdPlayBGM()
		{
			var line  = (string[])args[0];
			string cueName = line[1];
			SysAudioPlayer.PlayBGM(cueName);
			this.Done();
		}

		/// <summary>
		/// βGMを止める
		/// </summary>
		public void cmdStopBGM()
		{
			SysAudioPlayer.StopBGM();
			this.Done();
		}

		/// <summary>
		/// 効果音を再生する
		/// </summary>
		public void cmdPlaySE()
		{
			var line  = (string[])args[0];
			string cueName = line[1];
			SysAudioPlayer.PlaySE(cueName);
			this.Done();
		}

		/// <summary>
		/// 効果音を止める
		/// </summary>
		public void cmdStopSE()
		{
			var line  = (string[])args[0];
			string cueName = line[1];
			SysAudioPlayer.StopSE(cueName);
			this.Done();
		}

		/// <summary>
		/// 画面揺れ
		/// </summary>
		public void cmdShake()
		{
			var line  = (string[])args[0];
			// Fields are the duration in seconds and the range. Phase 0 only resets the counter;
			// each later call moves the talk root by random X and Y offsets within plus or minus
			// range (range 10 gives -10 to 10), and phase 2 puts it back at the origin.
			float time = float.Parse(line[1]);
			float range = float.Parse(line[2]);
			switch (phase) {
			case(0):
				counter_ = 0;
				++phase;
				break;

			case(1):
				executer.talk.transform.SetLocalPosition(range * (-1.0f + UnityEngine.Random.value * 2.0f),	
				                                         range * (-1.0f + UnityEngine.Random.value * 2.0f),
				                                         0);
				counter_ += Time.unscaledDeltaTime;
				if (counter_ >= time) {
					++phase;
				}
				break;

			case(2):
				executer.talk.transform.SetLocalPosition(0, 0, 0);
				Done();
				break;
			}
		}

		/// <summary>
		/// ウェイト
		/// </summary>
		public void cmdWait()
		{
			var line  = (string[])args[0];
			// The field is a time in seconds parsed as float.
			float timeValue = float.Parse(line[1]);
			WaitSequence(new SimSeqWaitForSeconds(timeValue));
			Done();
		}

		/// <summary>
		/// スキップ可能
		/// </summary>
		public void cmdSkipEnable()
		{
			executer.skipEnable = true;
			this.Done();
		}

		/// <summary>
		/// スキップ不可能
		/// </summary>
		public void cmdSkipDisable()
		{
			executer.skipEnable = false;
			this.Done();
		}

		/// <summary>
		/// BGを出さない
		/// </summary>
		public void cmdInvisibleBG()
		{
			var line  = (string[])args[0];
			// Only the exact text "true" hides the background; any other value shows it.
			bool invisibleState = (line[1] == "true");
			executer.talk.bg.isInvisible = invisibleState;
			this.Done();
		}

		/// <summary>
		/// バルーンの位置を変える
		/// </summary>
		public void cmdBalloonPos()
		{
			var line  = (string[])args[0];
			string pos = line[1];
			// A value matching none of the four names leaves the balloon position unchanged.
			if (pos == "bottom") {
				executer.talk.SetBalloonPosition(SysUIAnchorType.Bottom, Vector3.zero);
			}
			if (pos == "top") {
				executer.talk.SetBalloonPosition(SysUIAnchorType.Bottom, new Vector3(0, 120, 0));
			}
			if (pos == "toptop") {
				executer.talk.SetBalloonPosition(SysUIAnchorType.Top, new Vector3(0, -550, 0));
			}
			if (pos == "above") {
				executer.talk.SetBalloonPosition(SysUIAnchorType.Top, new Vector3(0, -480, 0));
			}
			this.Done();
		}

		/// <summary>
		/// 画像を表示する.
		/// </summary>
		public void cmdPictureShow()
		{
			var line  = (string[])args[0];
			int id = int.Parse(line[1]);
			switch (phase) {
			case (0):
				// Sets up the picture, then polls until the dialog is no longer busy before
				// showing it.
				executer.talk.dialog.Setup(id);
				goto case (1);

			case (1):
				phase = 1;
				if (executer.talk.dialog.isBusy) break;
				executer.talk.dialog.gameObject.SetActive(true);
				Done();
				break;
			}
		}

		/// <summary>
		/// 画像を非表示.
		/// </summary>
		public void cmdPictureHide()
		{
			executer.talk.dialog.gameObject.SetActive(false);
			Done();
		}

		/// <summary>
		/// タッチを待つ
		/// </summary>
		public void cmdTouchWait()
		{
			switch (phase) {
			case(0):
				// A touch still held from before must be released first, so only a new touch ends
				// the wait.
				if (SimTouch.touchCount > 0) break;
				goto case (1);

			case (1):
				phase = 1;
				if (SimTouch.touchCount == 0) break;
				Done();
				break;
			}
		}

		/// <summary>
		/// エリアの生成
		/// </summary>
		public void cmdAreaCreate()
		{
			var line = (string[])args[0];
			// Only the exact text "true" sets the flag.
			bool isIgnore = line[1] == "true";
			WaitCommand(SimUIManager.tutorialArea, SimUIManager.tutorialArea.cmdCreate, SysUIAnchorType.Center, isIgnore);
			Done();
		}

		/// <summary>
		/// エリアの再設定
		/// </summary>
		public void cmdAreaShow()
		{
			var line = (string[])args[0];
			// Area commands do nothing to the area when no tutorial area exists.
			if (SimUIManager.tutorialArea != null) {
				SimUIManager.tutorialArea.SetupArea(int.Parse(line[1]));
			}
			Done();
		}

		/// <summary>
		/// エリアの追加
		/// </summary>
		public void cmdAreaAdd()
		{

			var line = (string[])args[0];
			if (SimUIManager.tutorialArea != null) {
				SimUIManager.tutorialArea.AddArea(int.Parse(line[1]));
			}
			Done();
		}

		/// <summary>
		/// エリアの表示
		/// </summary>
		public void cmdAreaDisplay()
		{
			var line = (string[])args[0];
			if (SimUIManager.tutorialArea != null) {
				SimUIManager.tutorialArea.AeraDisplay(int.Parse(line[1]), bool.Parse(line[2]));
			}
			Done();
		}

		/// <summary>
		/// エリアの破棄
		/// </summary>
		public void cmdAreaDestroy()
		{
			if (SimUIManager.tutorialArea != null) {
				WaitCommand(SimUIManager.tutorialArea, SimUIManager.tutorialArea.cmdDestroy);
			}
			Done();
		}

		/// <summary>
		/// ダイアログ生成
		/// </summary>
		public void cmdDialogCreate()
		{
			var line = (string[])args[0];
			switch (phase) {
			case(0):
				// Hides the balloon, then shows a yes/no dialog with field 1 as its text.
				executer.talk.balloon.ChangeBalloon(SimTalkBalloonType.None, SimTalkPosition.None);
				WaitSequence(SimSeqMessageDialog.CreateYesNo(line[1], SysUIPanelId.Dialog));
				++phase;
				break;

			// 選択肢
			case(1):
				// Yes stores field 2 as an integer in eventTransition; no leaves it unchanged.
				if ((int)lastRequest.result == (int)SysUIDialogResult.PositiveTouched) {
					executer.talk.eventTransition = int.Parse(line[2]);
				}
				Done();
				break;
			}
		}

		/// <summary>
		/// 2dモードへ切り替え
		/// </summary>
		public void cmdTalkMode2D()
		{
			switch (phase) {
			case(0):
				// Hides the balloon and waits for its animation to finish before switching, so the
				// mode affects only later talk lines.
				executer.talk.balloon.ChangeBalloon(SimTalkBalloonType.None, SimTalkPosition.None);
				++phase;
				break;

			case(1):
				if (executer.talk.balloon.isAnimating) break;
				executer.talk.talkMode = SimTalkMode.Mode2D;
				this.Done();
				break;
			}
		}

		/// <summary>
		/// 3dモードへ切り替え
		/// </summary>
		public void cmdTalkMode3D()
		{
			switch (phase) {
			case(0):
				// Same steps as cmdTalkMode2D, switching to 3D, so later talk lines use the puppet
				// instead of the planes.
				executer.talk.balloon.ChangeBalloon(SimTalkBalloonType.None, SimTalkPosition.None);
				++phase;
				break;

			case(1):
				if (executer.talk.balloon.isAnimating) break;
				executer.talk.talkMode = SimTalkMode.Mode3D;
				this.Done();
				break;
			}
		}
	}
}
