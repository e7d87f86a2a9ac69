/*
 * A table row for one category bonus. Setup builds the category text key from jsonData.type and
 * passes rate and drop as arguments to their own text entries. The write-only properties set the
 * serialized labels directly.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGearCategoryBonusCell : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelCategory = null;
		public string category { set { _labelCategory.text = value; } }

		[SerializeField]
		private UILabel _labelRate = null;
		public string rate { set { _labelRate.text = value; } }

		[SerializeField]
		private UILabel _labelDrop = null;
		public string drop { set { _labelDrop.text = value; } }

		public void Setup( SimJsonGearCategoryBonusData jsonData )
		{
			category = SysTextData.GetText( "profile_gear_category_bonus_" + jsonData.type );
			rate = SysTextData.GetText( "profile_gear_category_bonus_rate", jsonData.rate );
			drop = SysTextData.GetText( "profile_gear_category_bonus_drop", jsonData.drop );
		}
	}
}
