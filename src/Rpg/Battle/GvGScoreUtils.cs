/*
 * Fills a GvG score scroll view with one cell per regulation, each instantiated from a shared
 * prefab, and reports whether the fill happened.
 */
using Rpg.Battle.Data;
using Simulation;
using DRAROTEC;
using UnityEngine;

namespace Rpg.Battle
{
	/// <summary>
	/// GvG採点条件ユーティリティ
	/// </summary>
	public static class GvGScoreUtils
	{
		/// <summary>
		/// GvGスコア要素付加
		/// </summary>
		public static bool AddScoreItems(SimUIScrollView scrollView, SimJsonGvGRegulationData[] regulations)
		{
			if (scrollView != null && regulations != null)
			{
				SysDebug.Log(string.Format("GvG Regulation Num : {0}", regulations.Length));

				GameObject itemPrefab = BattleResources.GetPrefab(BattleResources.UIModelPath("GvGScoreCell"));
				if (itemPrefab != null)
				{
					var parentTransform = scrollView.transform;

					foreach (var regulation in regulations)
					{
						GameObject itemObj =
							itemPrefab.InstantiateAsChild(parentTransform);

						SimUIGvgScoreCell cellObject = itemObj.GetComponent<SimUIGvgScoreCell>();
						cellObject.Setup(regulation);

						scrollView.AddCell(cellObject.GetComponent<SimUICell>());
					}

					scrollView.ResetPosition(true);
					// True once the prefab loads, even for an empty array, which adds no cells; a
					// null view, a null array or a missing prefab returns false and changes
					// nothing.
					return true;
				}
			}

			return false;
		}
	}
}
