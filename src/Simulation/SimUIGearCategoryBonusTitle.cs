/*
 * Header row for one block. Total gets its own title and an empty subtitle. Main, Sub1 and Sub2
 * share one title and each take a subtitle from their own text key.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGearCategoryBonusTitle : MonoBehaviour
	{
		public enum TitleType
		{
			Total,
			Main, // メイン効果
			Sub1, // サブ効果1
			Sub2, // サブ効果2
		}

		[SerializeField]
		private UILabel _labelTitle = null;
		public string title { set { _labelTitle.text = value; } }

		[SerializeField]
		private UILabel _labelSub = null;
		public string sub { set { _labelSub.text = value; } }

		public void Setup( TitleType titleType )
		{
			if ( titleType == TitleType.Total )
			{
				title = SysTextData.GetText( "profile_gear_category_bonus_total" );
			}
			else
			{
				title = SysTextData.GetText( "profile_gear_category_bonus_sub" );
			}

			switch( titleType )
			{
			case TitleType.Main: sub = SysTextData.GetText( "profile_gear_category_bonus_main" ); break;
			case TitleType.Sub1: sub = SysTextData.GetText( "profile_gear_category_bonus_sub1" ); break;
			case TitleType.Sub2: sub = SysTextData.GetText( "profile_gear_category_bonus_sub2" ); break;

			default: sub = string.Empty; break;
			}
		}
	}
}
