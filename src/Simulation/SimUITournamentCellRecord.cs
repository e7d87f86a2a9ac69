/*
 * Fills one recycled list row from a shared array of ranking records, picking the record by the
 * row's list index each time the list reuses the row.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 大会の順位の記録の１行（日付、大会のロゴ、順位、スコア）
	/// Each cell gets the whole history; WrapSetup shows the record at the cell's list index.
	/// </summary>
	public class SimUITournamentCellRecord : SimUICell
	{
		[SerializeField]
		private UILabel _labelDate;
		[SerializeField]
		private SimUITextureLoader _textureLogo;
		[SerializeField]
		private UILabel _labelRank;
		[SerializeField]
		private UILabel _labelScore;

		/// <summary>
		/// Starts empty, so a WrapSetup that runs before Setup finds no record and leaves the
		/// labels unchanged.
		/// </summary>
		private SimJsonCompeRankingRecord[] records_ = new SimJsonCompeRankingRecord[0];

		public void Setup(SimJsonCompeRankingRecord[] records, int cellNo, int listIndex)
		{
			records_ = records;
			OnWrapSetup(cellNo, listIndex);
		}

		public override void WrapSetup(int cellNo, int listIndex)
		{
			base.WrapSetup(cellNo, listIndex);
			// An index outside the records leaves the row's previous contents in place.
			if (listIndex < 0 || listIndex >= records_.Length)
			{
				return;
			}
			SimJsonCompeRankingRecord record = records_[listIndex];
			_labelDate.text = record.date;
			_textureLogo.filename = record.logo;
			_labelRank.text = record.rank.ToString();
			_labelScore.text = record.score.ToString();
		}
	}
}
