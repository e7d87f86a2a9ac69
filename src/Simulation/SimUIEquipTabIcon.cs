/*
 * Controls one tab icon through three states. Select hides and disables the button and shows the
 * highlight object. Active shows and enables the button and clears both overlays. Dark hides and
 * disables the button and shows the dark overlay. _goDark may be left unassigned, and Setup skips
 * it when null, but _goSelect and _button must be assigned.
 */
using UnityEngine;
using DRAROTEC; //※必須

namespace Simulation
{
	//==================================================================================================//
	// 武器タブのアイコン
	//==================================================================================================//
	public class SimUIEquipTabIcon : MonoBehaviour
	{
		//==================================================================================================//
		//  public
		//==================================================================================================//
		//-----------------------------------------------------//
		// プロパティ
		//-----------------------------------------------------//
		public int		lineupId{
			// Set only in the inspector; there is no setter.
			get	{return(_lineupId);}
		}

		public SimUIButton		button{
			get	{return(_button);}
		}

		public bool		isDark{
			// Reads and writes the dark object directly, with no null check, unlike Setup.
			get	{return(_goDark.activeSelf);}
			set	{_goDark.SetActive(value);}
		}

		public bool		isSelect{
			get	{return(_goSelect.activeSelf);}
			set	{_goSelect.SetActive(value);}
		}

        //-----------------------------------------------------//
        // パブリックメソッド
        //-----------------------------------------------------//
		public void Setup(SimEquipTabType type)
		{
			switch(type){
			case SimEquipTabType.Select:
				// A selected tab hides its button, so pressing the current tab again does nothing.
				button.isDisplay	= false;
				button.isEnable		= false;
				_goSelect.SetActive(true);
				if(_goDark != null) { _goDark.SetActive(false); }
				break;
			case SimEquipTabType.Active:
				button.isDisplay	= true;
				button.isEnable		= true;
				_goSelect.SetActive(false);
				if(_goDark != null) { _goDark.SetActive(false); }
				break;
			case SimEquipTabType.Dark:
				button.isDisplay	= false;
				button.isEnable		= false;
				_goSelect.SetActive(false);
				if(_goDark != null) { _goDark.SetActive(true); }
				break;
			}
		}

        //==================================================================================================//
        //  private
        //==================================================================================================//
		[SerializeField]private int			_lineupId;
		[SerializeField]private SimUIButton	_button;
		[SerializeField]private GameObject	_goDark;
		[SerializeField]private GameObject	_goSelect;
    }
}
