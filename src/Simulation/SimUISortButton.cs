/*
 * Drives the button that opens a sort dialog. Setup shows the current rule as the label and
 * switches between selected and unselected art, depending on whether the settings filter anything.
 * SetupItem sets only that art, based on an item filter.
 */
using UnityEngine;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
	//===================================================================================================================
	// ソート順序ボタン

	public class SimUISortButton : MonoBehaviour
	{
		//===============================================================================================================
		// メンバ

		SimSortInfo						sortInfo_;

		//===============================================================================================================
		// コンポーネント

		[SerializeField]	private			SimUIButton						_button						= null;
		[SerializeField]	private			UILabel							_labelSortRule				= null;
		[SerializeField]	private			GameObject						_goSelectOn					= null;
		[SerializeField]	private			GameObject						_goSelectOff				= null;
		[SerializeField]	private			SysUILabelSetter[]				_labelButtonTitle			= null;

		//===============================================================================================================
		// プロパティ

		public	SimUIButton						button                      { get{ return _button; } }

		//===============================================================================================================
		// メソッド

		public	void	Setup( SimSortInfo sortInfo, bool orderless = false )
		{
			sortInfo_ = sortInfo;

			// GetOrder, ID and orderless callers show only the rule name. Other rules are
			// formatted into the sort_order text, so Level becomes GetText("sort_order",
			// GetText("sort_Level")).
			if( sortInfo_.sortRule == SimSortRule.GetOrder || sortInfo_.sortRule == SimSortRule.ID || orderless )
			{
				// sortRule reads sortInfo_, so sortInfo_ must be assigned above first.
				_labelSortRule.text = SysTextData.GetText( "sort_" + sortRule.ToString() );
			}
			else
			{
				_labelSortRule.text = SysTextData.GetText( "sort_order" , SysTextData.GetText( "sort_" + sortRule.ToString() ) );
			}

			bool selected = sortInfo_.IsSelected();

			// Either state object may be left unassigned, and each is set only when present.
			if( _goSelectOn  != null )	{ _goSelectOn .SetActive(  selected ); }
			if( _goSelectOff != null )	{ _goSelectOff.SetActive( !selected ); }
		}

		public	SimSortRule		sortRule	{ get{ return  sortInfo_.sortRule ; } }

		public	void			Setup( SimSortRule sortRule, SimSortAttribute attribute = SimSortAttribute.All, bool orderless = false, string searchText = "" )
		{
			// The new SimSortInfo keeps default items and empty ability lists, so the selected
			// state depends only on the attribute and text passed in.
			Setup( new SimSortInfo(){ sortRule = sortRule, sortAttributes = attribute, searchText = searchText }, orderless );
		}

		public	void			SetupItem( SimSortItem sortItem )
		{
			// Selected when any bit of All is cleared in sortItem. The label and sortInfo_ are
			// left unchanged.
			bool selected = !( (sortItem & SimSortItem.All) == SimSortItem.All );

			if( _goSelectOn  != null )	{ _goSelectOn .SetActive(  selected ); }
			if( _goSelectOff != null )	{ _goSelectOff.SetActive( !selected ); }
		}

		public	SysUILabelSetter[]	labelButtonTitle	{ get{ return _labelButtonTitle; } }
	}
}
