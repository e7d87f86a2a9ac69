/*
 * Plays a UI panel's enter or exit animation when views change inside a window, using one of three
 * composition modes chosen globally by SimUIManager.compositionType. The constructor looks up the
 * panel and the shared front and back background panels. cmdEntry hands off to one mode command.
 * Each mode command is a two-phase routine: phase 0 starts tweens or fades, and phase 1 waits for
 * them and then enables or disables the panel. Tweens are given a fixed per-frame delta derived
 * from the saved default frame rate.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ウィンドウ内でのビューのアニメ種別
	/// </summary>
	public enum SimWindowAnimationType
	{
		/// <summary>
		/// 表示
		/// </summary>
		Show,
		/// <summary>
		/// 非表示
		/// </summary>
		Hide,
	}

	/// <summary>
	/// ウィンドウ内でのビューのアニメ方向
	/// </summary>
	public enum SimWindowAnimationDirection
	{
		/// <summary>
		/// 前方（ウィンドウ遷移の進む方向）
		/// </summary>
		Forward,
		/// <summary>
		/// 後方（ウィンドウ遷移の戻る方向）
		/// </summary>
		Back,
	}

	/// <summary>
	/// ウィンドウ内でのビューの表示フェード処理
	/// </summary>
	public enum SimWindowCompositionType
	{
		/// <summary>
		/// 背景画像でアニメ（移動時に背景画像をフェードさせる）
		/// </summary>
		FadeBG,
		/// <summary>
		/// ビューのアルファ値でアニメ（移動時のビューの合成にアルファ値を使用する）
		/// </summary>
		FadeAlpha,
		/// <summary>
		/// 黒でアニメ（ビュー表示前後に黒フェード処理）
		/// </summary>
		FadeBlack,
	}

	/// <summary>
	/// ウィンドウ内の「ビュー」の表示アニメシーケンス
	/// </summary>
	public class SimSeqWindowAnimation : SysSequenceBase
	{
		/// <summary>
		/// Duration in seconds of each tween, and the horizontal offset in local units that the
		/// panel slides in from on Show or out to on Hide; both are static, so every instance
		/// shares them.
		/// </summary>
		public static float MoveTime = 0.120f;
		public static float MovePosition = 80f;

		SysUIPanelId panelId_;
		UIPanel panel_;
		SimWindowAnimationType type_;
		SimWindowAnimationDirection direction_;
		UIPanel panelBGFront_;
		UIPanel panelBGBack_;
		TweenAlpha tweenAlpha_;
		TweenPosition tweenPosition_;
		float counter_ = 0;

		/// <summary>
		/// Fallback of one sixtieth of a second; the constructor replaces it from the saved
		/// DefaultFrameRate, so a stored 30 gives 1/30, about 0.033.
		/// </summary>
		float deltaTime_ = 1f / 60;

		public SimSeqWindowAnimation(SysUIPanelId panelId, SimWindowAnimationType type, SimWindowAnimationDirection direction)
		{
			panelId_ = panelId;
			// The panel and both background panels are resolved once, here, so the panel must
			// already be registered when the sequence is built.
			panel_ = SysUIPanelManager.GetPanel(panelId_).panel;
			type_ = type;
			direction_ = direction;
			panelBGFront_ = SimUIManager.bg.panelFront;
			panelBGBack_ = SimUIManager.bg.panelBack;

			deltaTime_ = 1f / SysGlobalSaveData.GetInt("DefaultFrameRate", 60);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		/// <summary>
		/// Queues the mode command matching the current composition type, passing args through,
		/// then completes this entry command; a value matching none of the three queues nothing.
		/// </summary>
		protected override void cmdEntry()
		{
			switch (SimUIManager.compositionType)
			{
				case SimWindowCompositionType.FadeBG:
					SelfCommand(cmdFadeBG, args);
					break;
				case SimWindowCompositionType.FadeAlpha:
					SelfCommand(cmdFadeAlpha, args);
					break;
				case SimWindowCompositionType.FadeBlack:
					SelfCommand(cmdFadeBlack, args);
					break;
			}
			Done();
		}

		void cmdFadeBG()
		{
			// Phase 0 sets starting values and launches both tweens; phase 1 is polled until
			// neither tween is still running.
			switch (phase)
			{
			case 0:
				{
					float to = 0;
					Vector3 pos = Vector3.zero;
					UITweener.Method method = UITweener.Method.Linear;
					panel_.enabled = true;
					// Show: the front background starts opaque and fades to 0 while the panel
					// eases out from an offset back to the origin; Forward enters from +80 (right)
					// and Back from -80 (left).
					if (type_ == SimWindowAnimationType.Show)
					{
						panelBGFront_.alpha = 1;
						panel_.alpha = 1;
						to = 0;
						method = UITweener.Method.EaseOut;
						if (direction_ == SimWindowAnimationDirection.Forward)
						{
							panel_.transform.SetLocalPosition(MovePosition, 0, 0);
						}
						else if (direction_ == SimWindowAnimationDirection.Back)
						{
							panel_.transform.SetLocalPosition(-MovePosition, 0, 0);
						}
					}
					else
					{
						// Hide: the front background fades from 0 up to 1, covering the panel,
						// while the panel moves linearly to -80 for Forward or +80 for Back, the
						// side opposite where Show enters.
						panelBGFront_.alpha = 0;
						panel_.alpha = 1;
						to = 1;
						if (direction_ == SimWindowAnimationDirection.Forward)
						{
							pos = new Vector3(-MovePosition, 0, 0);
						}
						else if (direction_ == SimWindowAnimationDirection.Back)
						{
							pos = new Vector3(MovePosition, 0, 0);
						}
					}
					tweenAlpha_ = TweenAlpha.Begin(panelBGFront_.gameObject, MoveTime, to);
					tweenPosition_ = TweenPosition.Begin(panel_.gameObject, MoveTime, pos);
					tweenAlpha_.method = method;
					tweenPosition_.method = method;

					// Both tweens step by the same fixed delta, so they finish on the same frame.
					tweenAlpha_.overrideDeltaTime = tweenPosition_.overrideDeltaTime = deltaTime_;

					phase++;
				}
				break;
			case 1:
				// A tween counts as finished once it disables itself, or once its object is
				// inactive in the hierarchy, so an inactive object does not stall the sequence.
				if (tweenAlpha_.gameObject.activeInHierarchy && tweenAlpha_.enabled)
				{
					return;
				}
				if (tweenPosition_.gameObject.activeInHierarchy && tweenPosition_.enabled)
				{
					return;
				}
				// In this mode the back background ends fully opaque; cmdFadeAlpha instead clears
				// it to 0.
				panelBGBack_.alpha = 1;
				// A hidden panel is disabled so it stops drawing; a shown panel waits for a
				// 0.2-second fade clear before the command finishes.
				if (type_ == SimWindowAnimationType.Hide)
				{
					panel_.enabled = false;
				}
				else
				{
					WaitSequence(new SysSeqFadeClear(0.2f));
				}
				Done();
				break;
			}
		}

		void cmdFadeAlpha()
		{
			switch (phase)
			{
			case 0:
				{
					float to = 0;
					Vector3 pos = Vector3.zero;
					UITweener.Method method = UITweener.Method.Linear;
					// Unlike cmdFadeBG, the front background is cleared and the panel's own alpha
					// is tweened: 0 to 1 on Show, 1 to 0 on Hide, with the same slide offsets.
					panelBGFront_.alpha = 0;
					panel_.enabled = true;
					if (type_ == SimWindowAnimationType.Show)
					{
						panel_.alpha = 0;
						to = 1;
						method = UITweener.Method.EaseOut;
						if (direction_ == SimWindowAnimationDirection.Forward)
						{
							panel_.transform.SetLocalPosition(MovePosition, 0, 0);
						}
						else if (direction_ == SimWindowAnimationDirection.Back)
						{
							panel_.transform.SetLocalPosition(-MovePosition, 0, 0);
						}
					}
					else
					{
						panel_.alpha = 1;
						to = 0;
						if (direction_ == SimWindowAnimationDirection.Forward)
						{
							pos = new Vector3(-MovePosition, 0, 0);
						}
						else if (direction_ == SimWindowAnimationDirection.Back)
						{
							pos = new Vector3(MovePosition, 0, 0);
						}
					}
					// Both tweens target the panel object itself here, not a background.
					tweenAlpha_ = TweenAlpha.Begin(panel_.gameObject, MoveTime, to);
					tweenPosition_ = TweenPosition.Begin(panel_.gameObject, MoveTime, pos);
					tweenAlpha_.method = method;
					tweenPosition_.method = method;

					tweenAlpha_.overrideDeltaTime = tweenPosition_.overrideDeltaTime = deltaTime_;

					phase++;
				}
				break;
			case 1:
				if (tweenAlpha_.gameObject.activeInHierarchy && tweenAlpha_.enabled)
				{
					return;
				}
				if (tweenPosition_.gameObject.activeInHierarchy && tweenPosition_.enabled)
				{
					return;
				}
				panelBGBack_.alpha = 0;
				if (type_ == SimWindowAnimationType.Hide)
				{
					panel_.enabled = false;
				}
				else
				{
					WaitSequence(new SysSeqFadeClear(0.2f));
				}
				Done();
				break;
			}
		}

		void cmdFadeBlack()
		{
			switch (phase)
			{
			case 0:
				// This mode uses no tweens: Show recentres and enables the panel and then waits
				// for a 0.2-second fade clear, while Hide waits for a 0.2-second fade to black.
				if (type_ == SimWindowAnimationType.Show)
				{
					panel_.transform.SetLocalPosition(0, 0, 0);
					panel_.enabled = true;
					WaitSequence(new SysSeqFadeClear(0.2f));
				}
				else
				{
					WaitSequence(new SysSeqFadeBlack(0.2f));
				}
				phase++;
				break;
			// On Hide the panel is disabled only after the black fade completes; on Show it was
			// enabled under full black before the fade clear.
			case 1:
				if (type_ == SimWindowAnimationType.Hide)
				{
					panel_.enabled = false;
				}
				else
				{
					panel_.enabled = true;
				}
				Done();
				break;
			}
		}
	}
}
