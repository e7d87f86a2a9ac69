/*
 * A base view that owns a UI panel created hidden in its constructor and destroyed in OnDestroy.
 * Show and hide run a SimSeqWindowAnimation slide on that panel. The slide direction comes from
 * the transition type in args[0]. Derived views place their prefabs on panelId and can skip the
 * slide with ShowPanel or reorder drawing with SetDepth.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 専用のUIパネルを持つウィンドウビュー
	/// (パネルは生成時に非表示で作られ、表示・非表示でスライドアニメする)
	/// </summary>
	public class SimPanelView : SimViewBase
	{
		/// <summary>
		/// このビューのUIパネル。派生先はここへプレハブを Instantiate2d する
		/// </summary>
		public SysUIPanelId panelId
		{
			get
			{
				return panelId_;
			}
		}

		SysUIPanelId panelId_;

		public SimPanelView()
		{
			// GetType() gives the runtime type, so a SimQuestDeckSelectGuestView's panel is named
			// "SimQuestDeckSelectGuestView" rather than after this base class.
			panelId_ = SysUIPanelManager.CreatePanel(false, GetType().Name);
		}

		/// <summary>
		/// 表示。args[0] はウィンドウマネージャが渡す遷移の種類
		/// </summary>
		public override void cmdShow()
		{
			WaitSequence(new SimSeqWindowAnimation(panelId_, SimWindowAnimationType.Show, direction_()));
			Done();
		}

		/// <summary>
		/// 非表示
		/// </summary>
		public override void cmdHide()
		{
			WaitSequence(new SimSeqWindowAnimation(panelId_, SimWindowAnimationType.Hide, direction_()));
			Done();
		}

		/// <summary>
		/// スライドせずにパネルを表示する（自前のアニメで開くダイアログ用）
		/// </summary>
		protected void ShowPanel()
		{
			UIPanel panel = SysUIPanelManager.GetPanel(panelId_).panel;
			// Sets position, alpha and enabled directly in one step instead of running the slide
			// sequence.
			panel.transform.localPosition = Vector3.zero;
			panel.alpha = 1;
			panel.enabled = true;
		}

		/// <summary>
		/// パネルの描画順
		/// </summary>
		protected void SetDepth(int depth)
		{
			SysUIPanelManager.GetPanel(panelId_).panel.depth = depth;
		}

		/// <summary>
		/// 列挙値を int に (switch・配列長に使う)
		/// </summary>
		protected static int cast_i(System.Enum value)
		{
			// Convert.ToInt32 throws OverflowException if the enum's underlying value does not fit
			// in an int.
			return System.Convert.ToInt32(value);
		}

		protected override void OnDestroy()
		{
			// The panel is destroyed before the base teardown runs.
			SysUIPanelManager.DestroyPanel(panelId_);
			base.OnDestroy();
		}

		/// <summary>
		/// 戻る遷移なら後方、それ以外は前方
		/// </summary>
		SimWindowAnimationDirection direction_()
		{
			// Missing args, or an args[0] that is not a SimWindowChangeType, fall through to
			// Forward. Both Back and Bookmark slide backward.
			if (args != null && args.Length > 0 && args[0] is SimWindowChangeType)
			{
				SimWindowChangeType changeType = (SimWindowChangeType)args[0];
				if (changeType == SimWindowChangeType.Back || changeType == SimWindowChangeType.Bookmark)
				{
					return SimWindowAnimationDirection.Back;
				}
			}
			return SimWindowAnimationDirection.Forward;
		}
	}
}
