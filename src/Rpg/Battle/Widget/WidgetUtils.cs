/*
 * Creates full-screen shade and flash overlays on the RpgUIPanelId.Above panel and stretches each
 * one's sprite to the size of the panel it lands in.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle.Data;

namespace Rpg.Battle.Widget
{
	/// <summary>
	/// ウィジェット関連ユーティリティ.
	/// </summary>
	public static class WidgetUtils
	{
		/// <summary>
		/// 画面を影で覆うウィジェットを生成.
		/// </summary>
		public static GameObject CreateShadeScreen()
		{
			var widget = SysUIPanelManager.Instantiate2d(RpgUIManager.GetPanelId(RpgUIPanelId.Above), SysUIAnchorType.Center,
														 BattleResources.GetPrefab(BattleResources.CommonModelPath("ShadeScreen")));

			// 画面全体に広げる.
			AdjustWidgetToScreenSize(widget);

			return widget;
		}

		/// <summary>
		/// 画面全体をフラッシュさせるウィジェットを生成.
		/// </summary>
		public static GameObject CreateFlashScreen()
		{
			var widget = SysUIPanelManager.Instantiate2d(RpgUIManager.GetPanelId(RpgUIPanelId.Above), SysUIAnchorType.Center,
														 BattleResources.GetPrefab(BattleResources.CommonModelPath("FlashScreen")));

			// 画面全体に広げる.
			AdjustWidgetToScreenSize(widget);

			return widget;
		}

		/// <summary>
		/// ウィジェットを画面全体のサイズに合わせる.
		/// </summary>
		private static void AdjustWidgetToScreenSize(GameObject widget)
		{
			// Skips a null widget or one without a UISprite. The panel size is cast to int, so
			// fractions are dropped; a width of 1334.6 becomes 1334.
			if (widget != null)
			{
				var panel = UIPanel.Find(widget.transform);
				var sprite = widget.GetComponent<UISprite>();
				if (sprite != null)
				{
					sprite.width = (int)panel.width;
					sprite.height = (int)panel.height;
				}
			}
		}
	}
}
