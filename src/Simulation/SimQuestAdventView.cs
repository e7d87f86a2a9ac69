/*
 * Loads a single ruins-select prefab asynchronously and instantiates it, hidden, on the dialog
 * panel. Show and hide animate that panel only when the first argument is 7 or 8 respectively; any
 * other value falls through to the base panel behaviour. Release destroys the instance, whether it
 * runs from cmdRelease or from OnDestroy.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 共闘 魂の器演出　表示クラス
	/// </summary>
	public class SimQuestAdventView : SimPanelView
	{
		private SysResourceRequest[] requests_;
		private SimUIQuestRuinsSelect ruins_;

		private enum ResourceType
		{
			Ruins,
			Num,
		}

		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestRuinsSelectFixTop.prefab",
		};

		public SimUIQuestRuinsSelect Ruins { get { return ruins_; } }

		/// <summary>
		/// コマンド　生成.
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:			// データのロード
				requests_ = new SysResourceRequest[(int)ResourceType.Num];

				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
				}
				phase++;
				break;
			case 1:

				// ロード終了を待つ
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					// Phase stays 1 until the request is done, so instantiation waits for the
					// load.
					if (!requests_[i].isDone)
					{
						return;
					}
				}

				ruins_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Ruins].prefab).GetComponent<SimUIQuestRuinsSelect>();
				ruins_.gameObject.SetActive(false);

				phase++;
				break;
			case 2:
				Done();
				break;
			}
		}

		/// <summary>
		/// コマンド　表示
		/// </summary>
		public override void cmdShow()
		{
			switch (phase)
			{
			case 0:
				// The first argument is read as an int; only the value 7 opens the ruins panel,
				// and anything else uses the base show and finishes at once.
				if((int)args[0] != 7)
				{
					SelfCommand(base.cmdShow, args);
					Done();
					return;
				}
				ShowPanel();

				ruins_.gameObject.SetActive(true);
				// The scroll view is reset on opening, and phase 1 waits until the open animation
				// is no longer running.
				ruins_.animeOpen.PlayForward("common_window_01");
				ruins_.scrollView.ResetPosition(true);
				phase++;
				break;
			case 1:
				if(ruins_.animeOpen.IsAnimating("common_window_01"))
				{
					return;
				}
				Done();
				break;
			}
		}

		/// <summary>
		/// コマンド　非表示
		/// </summary>
		public override void cmdHide()
		{
			switch (phase)
			{
			case 0:
				if ((int)args[0] != 8)
				{
					SelfCommand(base.cmdHide, args);
					Done();
					return;
				}
				// Closing plays the same open animation in reverse; the panel object itself is
				// left active.
				ruins_.animeOpen.PlayReverse("common_window_01");
				phase++;
				break;
			case 1:
				if (ruins_.animeOpen.IsAnimating("common_window_01"))
				{
					return;
				}
				Done();

				break;
			}
		}

		/// <summary>
		/// コマンド　解放
		/// </summary>
		public override void cmdRelease()
		{
			release_();

			Done();
		}

		/// <summary>
		/// 解放
		/// </summary>
		protected override void OnDestroy()
		{
			release_();

			base.OnDestroy();
		}

		/// <summary>
		/// 解放
		/// </summary>
		protected void release_()
		{
			// The reference is null-checked and cleared, so running from both cmdRelease and
			// OnDestroy destroys the panel only once.
			if (ruins_ != null)
			{
				UnityEngine.Object.Destroy(ruins_.gameObject);
				ruins_ = null;
			}
		}
	}
}
