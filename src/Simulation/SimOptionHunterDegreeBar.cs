using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// オプションメニュー等のキャラクタ称号リストのアイテムを一つのリストで仕分けするための枠
	/// </summary>
	public class SimOptionHunterDegreeBar : SimUICell
	{
		/// <summary>
		/// 称号リストアイテム　左側
		/// </summary>
		[ SerializeField ] private
		SimOptionHunterDegree _degreeLeft = null;

		/// <summary>
		/// 称号リストアイテム　右側
		/// </summary>
		[ SerializeField ] private
		SimOptionHunterDegree _degreeRight = null;

		/// <summary>
		/// 称号リストアイテム　左側
		/// </summary>
		public
		SimOptionHunterDegree degreeCellLeft
		{
			get
			{
				return _degreeLeft;
			}

			set
			{
				_degreeLeft = value;
			}
		}

		/// <summary>
		/// 称号リストアイテム　右側
		/// </summary>
		public
		SimOptionHunterDegree degreeCellRight
		{
			get
			{
				return _degreeRight;
			}

			set
			{
				_degreeRight = value;
			}
		}
		/// <summary>
		/// One row holds two titles, so row n shows items 2n and 2n+1. For example, row 3 shows
		/// items 6 and 7. The base setup runs first.
		/// </summary>
		public override void WrapSetup(int cellNo, int listIndex)
		{
			base.WrapSetup(cellNo, listIndex);

			_degreeLeft.WrapSetup(cellNo * 2,listIndex * 2 );
			_degreeRight.WrapSetup(cellNo * 2 + 1, listIndex * 2 + 1 );
		}
	}
}
