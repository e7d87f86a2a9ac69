/*
 * Loads three prefabs, the ruins page, the page cursor and a top-right button, instantiates them
 * into this view's panel, and exposes the created components to the window that drives it.
 * cmdCreate is a phased command: phase 0 starts all loads, and phase 1 returns early on each call
 * until every request is done, then instantiates and calls Done. For page changes, CreateNextPage
 * builds a second ruins page beside the current one, ScrollNextPage tweens both, and SwapNextPage
 * destroys the old page and promotes the new one. requests_ is kept after creation because
 * CreateNextPage instantiates the ruins prefab again.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 遺跡画面のビュー.
	/// </summary>
	public class SimAdventTopView : SimPanelView
	{
		/// <summary>
		/// Its order indexes both ResourceNames and requests_, and Num is the array length, so a
		/// new entry goes before Num with its path at the same position.
		/// </summary>
		private enum ResourceType
		{
			Ruins = 0,
			Cursor,
			Button,

			Num,
		}

		/* ----------------------------------------------------------------------------- */
		// MARK:プロパティ

		/// <summary>
		/// 遺跡コンポーネント.
		/// </summary>
		public SimUIAdventTop adventTop
		{
			get { return adventTop_; }
		}

		/// <summary>
		/// 遺跡コンポーネント.
		/// </summary>
		public SimUIAdventTop adventTopNext
		{
			get { return adventTopNext_; }
		}

		/// <summary>
		/// カーソルコンポーネント.
		/// </summary>
		public SimUIAdventCursor cursor
		{
			get { return cursor_; }
		}

		/// <summary>
		/// ボタン.
		/// </summary>
		public SimUIButton buttonEvent
		{
			get { return buttonEvent_; }
		}

		/* ----------------------------------------------------------------------------- */
		// MARK:非公開プロパティ

		/// <summary>
		/// リソース名.
		/// </summary>
		string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Advent/Sim_Ruins.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Advent/Sim_RuinsCursor.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Advent/SimMenuRuins.prefab",
		};

		/* ----------------------------------------------------------------------------- */
		// MARK:メンバ変数

		/// <summary>
		/// リソースリクエスト.
		/// </summary>
		SysResourceRequest[] requests_;

		/// <summary>
		/// 遺跡コンポーネント.
		/// </summary>
		SimUIAdventTop adventTop_;

		/// <summary>
		/// 遺跡コンポーネント.
		/// </summary>
		SimUIAdventTop adventTopNext_;

		/// <summary>
		/// カーソルコンポーネント.
		/// </summary>
		SimUIAdventCursor cursor_;

		/// <summary>
		/// ボタン.
		/// </summary>
		SimUIButton buttonEvent_;

		/* ----------------------------------------------------------------------------- */
		// MARK:コマンド実行

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					{
						requests_ = new SysResourceRequest[(int)ResourceType.Num];
						for (int i = 0; i < (int)ResourceType.Num; ++i)
						{
							requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
						}

						++phase;
					}
					break;

				case 1:
					{
						for (int i = 0; i < (int)ResourceType.Num; ++i)
						{
							// One pending request makes this call return without Done, so phase
							// stays 1 and every request is checked again on the next call.
							if (!requests_[i].isDone)
							{
								return;
							}
						}

						adventTop_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Ruins].prefab).GetComponent<SimUIAdventTop>();
						cursor_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Cursor].prefab).GetComponent<SimUIAdventCursor>();
						buttonEvent_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.Button].prefab).GetComponent<SimUIButton>();

						Done();
					}
					break;
			}
		}

		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, args);
			Done();
		}

		public override void cmdRelease()
		{
			release_();
			Done();
		}

		/// <summary>
		/// デストロイ.
		/// </summary>
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// 解放.
		/// </summary>
		protected void release_()
		{
			// Each object is null-checked and its field cleared, so release_ can run from
			// cmdRelease and again from OnDestroy without destroying anything twice.
			if (adventTop_ != null)
			{
				Destroy(adventTop_.gameObject);
				adventTop_ = null;
			}

			if (adventTopNext_ != null)
			{
				Destroy(adventTopNext_.gameObject);
				adventTopNext_ = null;
			}

			if (cursor_ != null)
			{
				Destroy(cursor_.gameObject);
				cursor_ = null;
			}

			if (buttonEvent_ != null)
			{
				Destroy(buttonEvent_.gameObject);
				buttonEvent_ = null;
			}
		}

		/// <summary>
		/// 次のページを作る.
		/// </summary>
		public void CreateNextPage(int direction)
		{
			// The direction picks the side: 1 places the new page at x = 720, -1 at x = -720.
			var posX = direction * 720.0f;

			adventTopNext_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Ruins].prefab).GetComponent<SimUIAdventTop>();
			adventTopNext_.transform.SetLocalPositionX(posX);
		}

		/// <summary>
		/// 次のページにスクロールする.
		/// </summary>
		public UITweener ScrollNextPage(int direction, float duration)
		{
			// The current page moves opposite to where the new page was placed while the new page
			// moves to zero; with direction 1 the old page goes to -720 and the new one from 720
			// to 0.
			var nextPos = new Vector3(direction * -720.0f, 0.0f, 0.0f);

			var tweener = TweenPosition.Begin(adventTop.gameObject, duration, nextPos);
				  // Only the second tweener is returned; both start together with the same
				  // duration.
				  tweener = TweenPosition.Begin(adventTopNext.gameObject, duration, Vector3.zero);

			return tweener;
		}

		/// <summary>
		/// 次のページに入れ替える.
		/// </summary>
		public void SwapNextPage()
		{
			// Must follow CreateNextPage; adventTopNext_ is null afterwards, so the promoted page
			// is owned by adventTop_ alone and release_ destroys it once.
			Destroy(adventTop_.gameObject);
			adventTop_ = adventTopNext_;
			adventTopNext_ = null;
		}
	}
}
