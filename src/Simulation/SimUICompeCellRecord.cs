/*
 * Fills one battle record row of a wrapping list. Setup stores the shared record array and runs
 * the wrap setup for the given index. WrapSetup then writes the order, score, rank and date of the
 * record at listIndex into the four labels.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 対戦の戦績の１行（回、スコア、順位、日付）
	/// Each cell gets the whole history; WrapSetup shows the record at the cell's list index.
	/// </summary>
	public class SimUICompeCellRecord : SimUICell
	{
		[SerializeField]
		private UILabel _labelOrder;
		[SerializeField]
		private UILabel _labelScore;
		[SerializeField]
		private UILabel _labelRank;
		[SerializeField]
		private UILabel _labelDate;

		private SimJsonCompeBattleRecord[] records_ = new SimJsonCompeBattleRecord[0];

		public void Setup(SimJsonCompeBattleRecord[] records, int cellNo, int listIndex)
		{
			records_ = records;
			// Goes through OnWrapSetup rather than WrapSetup directly, so the cell's own wrap
			// handling runs as it does on a scroll.
			OnWrapSetup(cellNo, listIndex);
		}

		public override void WrapSetup(int cellNo, int listIndex)
		{
			base.WrapSetup(cellNo, listIndex);
			// An index outside the array leaves the labels as they were, and with an empty array
			// every index is outside.
			if (listIndex < 0 || listIndex >= records_.Length)
			{
				return;
			}
			SimJsonCompeBattleRecord record = records_[listIndex];
			_labelOrder.text = record.order.ToString();
			_labelScore.text = record.score.ToString();
			_labelRank.text = record.rank;
			_labelDate.text = record.date;
		}
	}
}
