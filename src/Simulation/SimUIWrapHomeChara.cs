/*
 * Recycles home character slots in the wrap content by shifting each slot's ranking index by
 * cellNum, wrapping it into 0 to loopLength minus one, and redrawing.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIWrapHomeChara : UIWrapContent
	{
		public int loopLength { get; set; }
		public int cellNum { get; set; }

		// ============================================================
		// override メソッド

		protected override void UpdateItem(Transform item, int index, bool wrapPlus)
		{
			var chara = item.GetComponent<SimUIHomeCharaCenter>();
			if (chara != null)
			{
				// E.g. cellNum 5 and loopLength 12: index 9 wrapping forward becomes 14, then 2;
				// index 1 backward becomes -4, then 8. A loopLength of 0 or less skips wrapping.
				int newRankingIndex = chara.rankingIndex + (wrapPlus ? cellNum : -cellNum);
				if (loopLength > 0)
				{
					while (newRankingIndex < 0)
						newRankingIndex += loopLength;

					while (newRankingIndex >= loopLength)
						newRankingIndex -= loopLength;
				}

				chara.ReSetup(newRankingIndex);
			}
		}
	}
}
