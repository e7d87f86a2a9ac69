/*
 * Runs a scenario text line by line. cmdExecute parses the text with SimScenarioParser and then
 * steps line_ forward. Comment lines are skipped, and each other line is handed to every
 * registered SimScenarioProcedure, whose returned requests are waited on. Skip or end flags, or
 * running past the last line, lead to cmdClose, which clears the talk UI and fades out all planes.
 * The look-ahead helpers read the lines after line_ so procedures can decide how to present the
 * current message.
 */
using DRAROTEC;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// シナリオ実行.
	/// </summary>
	public class SimScenarioExecuter : SysCommandExecuter
	{
		// デフォルト値
		private SimScenarioData   scenario_;
		private int               line_;

		private SimCtrlTalk       talk_;
		/// <summary>
		/// BGM cue captured when execution starts, replayed by cmdClose unless bgmDontRestore is
		/// set.
		/// </summary>
		private string            bgmCueName_;

		// シナリオの処理
		private List<SimScenarioProcedure> procs_ = new List<SimScenarioProcedure>();

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimScenarioExecuter()
		{
			// Defaults: skipping is allowed and the BGM is not restored on close.
			skipEnable = true;
			bgmDontRestore = true;
		}

		/// <summary>
		/// 会話
		/// </summary>
		public SimCtrlTalk talk
		{
			get { return talk_;		}
			set { talk_ = value;	}
		}

		/// <summary>
		/// 最後のメッセージかどうか調べる
		/// </summary>
		public bool isLastMessage()
		{
			// Scans the lines after the current one. Lines that are neither "End" nor a message of
			// six or more fields are passed over, and reaching the end counts as last.
			for (int i = line_ + 1; i < scenario_.lines.Length; ++i) {
				string[] command = scenario_.lines[i];

				// シナリオ終了
				if (command.Length >= 1 && command[0] == "End") {
					return true;
				}
				// 通常メッセージ
				if (command.Length >= 6 && command[0].IsNullOrEmpty()) {
					string message = command[1];
					string balloonTypeString = command[5];

					// With no balloon field, an empty message is skipped and a non-empty one means
					// more text follows; a balloon that fails to parse also counts as more text.
					if (balloonTypeString.IsNullOrEmpty()) {
						if (message.IsNullOrEmpty()) continue;
						return false;
					}
					else {
						SimTalkBalloonType balloonType;
						try {
							balloonType = (SimTalkBalloonType)Enum.Parse(typeof(SimTalkBalloonType), balloonTypeString);
						} catch (Exception) {
							return false;

						}
						return (balloonType == SimTalkBalloonType.None);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// 次のコマンドにアニメーション待ちが必要かどうか返す
		/// </summary>
		/// <returns></returns>
		public bool isWaitAnimation()
		{
			// Looks only at the next line; with no next line the answer is true.
			if (line_ + 1 >= scenario_.lines.Length) return true;
			string[] command = scenario_.lines[line_ + 1];

			// 通常メッセージ
			if (command.Length >= 6 && command[0].IsNullOrEmpty()) {
				string message           = command[1];
				string balloonTypeString = command[4];

				// A message line with an empty text field and a non-empty fifth field needs no
				// wait.
				if (message.IsNullOrEmpty() && !balloonTypeString.IsNullOrEmpty()) return false;
				return true;
			}
			// 暗転メッセージ
			else if (command.Length >= 1 && command[0] == "TalkMode3D") {
				return false;
			}
			return true;
		}

		/// <summary>
		/// 現在のシナリオの次の文の番号を調べる
		/// 文が終わった場合は、指定範囲を超えた値を返す
		/// </summary>
		public int nowScenarioNumber()
		{
			// Returns the index of the next line with an empty command field and non-empty text,
			// or lines.Length when none follows.
			for (int i = line_ + 1; i < scenario_.lines.Length; ++i) {
				string[] command = scenario_.lines[i];

				// 通常メッセージ
				if (command.Length >= 2 && command[0].IsNullOrEmpty() && !command[1].IsNullOrEmpty()) {
					return i;
				}
			}
			return scenario_.lines.Length;
		}

		/// <summary>
		/// スキップが押された
		/// </summary>
		public bool pressSkip
		{
			get;
			set;
		}
		
		/// <summary>
		/// スキップを可能にする
		/// </summary>
		public bool skipEnable
		{
			get;
			set;
		}

		/// <summary>
		/// BGMを戻さない。
		/// </summary>
		public bool bgmDontRestore
		{
			get;
			set;
		}

		/// <summary>
		/// シナリオを強制的に終了する
		/// </summary>
		public bool endScenario
		{
			get;
			set;
		}

		/// <summary>
		/// 破棄。
		/// </summary>
		protected override void OnDestroy()
		{
			foreach (var p in procs_) {
				p.Destroy();
			}
			base.OnDestroy();
		}

		/// <summary>
		/// プロシージャを追加。
		/// </summary>
		public void AddProcedure(SimScenarioProcedure proc)
		{
			procs_.Add(proc);
		}

		/// <summary>
		/// 指定ラベルに飛ばす
		/// </summary>
		public void Goto(string label)
		{
			// Finds the first line whose first field equals the label and stops there. cmdExecute
			// increments line_ before reading, so running resumes on the line after the label. An
			// unknown label only logs an error and leaves line_ unchanged.
			for (int i = 0; i < scenario_.lines.Length; ++i) {
				string[] line = scenario_.lines[i];
				if (line.Length >= 1 && line[0] == label) {
					line_ = i;
					return;
				}
			}
			SysDebug.LogError("Label'{0}' not found", label);
		}

		/// <summary>
		/// 実行
		/// </summary>
		public void cmdExecute()
		{
			switch (phase) {
			case 0:
				phase = 0;
				line_ = -1;
				var fileName = (string)args[0];
				// args[0] is the scenario text itself, not a path, since it is handed straight to
				// the parser.
				scenario_ = SimScenarioParser.Parse(fileName);
				bgmCueName_ = SysAudioPlayer.GetBGMCueName();
				goto case 100;

			case 100:
				phase = 100;
				// Closes when skip was pressed while skipping is allowed, or when a command set
				// endScenario, before the next line is read.
				if (pressSkip && skipEnable || endScenario) {
					phase = 200;
					SelfCommand(cmdClose);
					++phase;
					break;
				}
				line_++;
				if (scenario_.lines.Length <= line_) {
					phase = 200;
					SelfCommand(cmdClose);
					++phase;
					break;
				}
				// Lines with no fields, or whose first field starts with '*', are comments; they
				// loop back to read the next line without waiting a call.
				var line = scenario_.lines[line_];

				// コメント処理
				if (line.Length == 0) goto case 100;
				if (line[0].Length >= 1 && line[0][0] == '*') goto case 100;

				SysDebug.Log("[TALK] {0}", string.Join(", ", line));
				// Every procedure sees the line, and each non-null request is waited on; phase
				// stays 100, so the next resume reads the following line.
				foreach (var proc in procs_) {
					var request = proc.Procedure(line);
					if (request != null) WaitRequest(request);
				}
				break;

			case 200:
				phase = 200;
				SelfCommand(cmdClose);
				++phase;
				break;

			case 201:
				this.Done();
				break;
			}
		}

		/// <summary>
		/// 閉じる
		/// </summary>
		public void cmdClose()
		{
			switch (phase) {
			case 0:
				// Resets the balloon and hides the background and puppet. Each plane's fade-out is
				// waited on, and phase 1 then waits for the balloon animation before finishing.
				talk_.balloon.isCursorDisplay = false;
				talk_.balloon.message = string.Empty;
				talk_.balloon.speaker = string.Empty;
				talk_.balloon.ChangeBalloon(SimTalkBalloonType.None, SimTalkPosition.None);
				talk_.bg.isEnable           = false;
				talk_.puppet.isDisplay      = false;
				foreach (var plane in talk_.GetPlanes()) {
					WaitCommand(plane, plane.cmdTweenDisappear);
				}
				if (!bgmDontRestore) {
					SysAudioPlayer.PlayBGM(bgmCueName_);
				}
				++phase;
				break;

			case 1:
				if (talk_.balloon.isAnimating) break;
				this.Done();
				break;
			}
		}
	}
}
