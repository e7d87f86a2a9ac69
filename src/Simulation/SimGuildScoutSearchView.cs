/*
 * Loads the guild scout search dialog prefab asynchronously and, once it has loaded, instantiates
 * it into this view's panel. It exposes the result through dialog so the search window can hook
 * its button and read the entered id. Release destroys the dialog object.
 */
namespace Simulation
{
	using UnityEngine;
	using DRAROTEC;
	using System;

	/// <summary>
	/// フレンド検索ビュー
	/// </summary>
	public class SimGuildScoutSearchView : SimPanelView
	{
		/// <summary>
		/// Num counts the resources and sizes requests_; ResourceNames must list the paths in the
		/// same order as the enum members.
		/// </summary>
		private enum ResourceType
		{
			Dialog,

			Num
		}

		string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/SimGuildScoutIdSearch.prefab"		,
		};

		SysResourceRequest[] requests_;
		/// <summary>
		/// ダイアログ
		/// </summary>
		private SimUIGuildScoutSearchDialog dialog_;

		public SimUIGuildScoutSearchDialog dialog
		{
			get { return dialog_; }
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:

					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
					}
					phase++;
					break;

				case 1:

					// Returns every frame until all loads are done; the dialog is built only once
					// each one has finished.
					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						if (!requests_[i].isDone)
						{
							return;
						}
					}

					dialog_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Dialog].prefab).GetComponent<SimUIGuildScoutSearchDialog>();
					Done();
					break;
			}
		}

		/// <summary>
		/// 後始末.
		/// </summary>
		public override void cmdRelease()
		{
			release_();
			Done();
		}

		/// <summary>
		/// リソースリクエストを破棄します。
		/// </summary>
		protected override void OnDestroy()
		{
			release_();

			base.OnDestroy();
		}

		/// <summary>
		/// Called from both cmdRelease and OnDestroy; clearing dialog_ makes the second call do
		/// nothing.
		/// </summary>
		protected void release_()
		{
			if (dialog_ != null)
			{
				UnityEngine.Object.Destroy(dialog_.gameObject);
				dialog_ = null;
			}
		}
	}
}
