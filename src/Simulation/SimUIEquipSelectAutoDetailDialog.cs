/*
 * Auto-select settings dialog for equipment, with three flag masks (hunter, attribute, weapon)
 * that toggle per button and one style chosen from a group of buttons. A press changes a mask or
 * the style and redraws the check marks or the highlight, and setting a condition property does
 * the same redraw. OK is accepted only when all three masks are non-zero; otherwise it acts as
 * close. The caller polls isOK and isClose. Setup hides the panel and resets every mask to All and
 * the style to GearPower.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimUIEquipSelectAutoDetailDialog : MonoBehaviour
	{
		private SimEquipAutoSelectHunter hunterCondition_;
		private SimEquipAutoSelectAttribute attributeCondition_;
		private SimEquipAutoSelectWeapon weaponCondition_;
		private SimEquipAutoSelectStyle styleCondition_;

		/// <summary>
		/// One toggle; its check object shows while any of its flag bits is in the hunter mask.
		/// </summary>
		[System.Serializable]
		private class SimEquipAutoSelectHunterInfo
		{
			public SimUIButton button;
			public GameObject check;
			public SimEquipAutoSelectHunter condition = SimEquipAutoSelectHunter.All;
		}

		[System.Serializable]
		private class SimEquipAutoSelectAtributeInfo
		{
			public SimUIButton button;
			public GameObject check;
			public SimEquipAutoSelectAttribute condition = SimEquipAutoSelectAttribute.All;
		}


		[System.Serializable]
		private class SimEquipAutoSelectWeaponInfo
		{
			public SimUIButton button;
			public GameObject check;
			public SimEquipAutoSelectWeapon condition = SimEquipAutoSelectWeapon.All;
		}

		/// <summary>
		/// One style option; bg is its highlight, shown only while this style is selected.
		/// </summary>
		[System.Serializable]
		private class SimEquipAutoSelectInfo
		{
			public SimEquipAutoSelectStyle condition;
			public SimUIButton button;
			public UISprite bg;
		}

		[SerializeField]
		private SimEquipAutoSelectHunterInfo[] _buttonHunter;

		[SerializeField]
		private SimEquipAutoSelectAtributeInfo[] _buttonAtribute;

		[SerializeField]
		private SimEquipAutoSelectWeaponInfo[] _buttonWeapon;

		[SerializeField]
		private SimEquipAutoSelectInfo[]	_buttonStyle;
		
		[SerializeField]
		private SimUIButton		_buttonClose;

		[SerializeField]
		private SimUIButton		_buttonOK;

		[SerializeField]
		private Animation		_anime;

		[SerializeField]
		private UILabel			_labelStyleDetail;

		public Animation		anim{ get{ return _anime; } }
		public int				selectNo{ get; set; }
		public bool				isClose{ get; set; }
		public bool				isOK{ get; set; }

		/// <summary>
		/// Setting a condition property also redraws its buttons, unlike the direct field writes in
		/// Setup.
		/// </summary>
		public SimEquipAutoSelectHunter hunterCondition
		{
			get{ return hunterCondition_; }
			set
			{
				hunterCondition_ = value;
				updateHunterCondition();
			}
		}

		public SimEquipAutoSelectAttribute attributeCondition
		{
			get{ return attributeCondition_; }
			set
			{
				attributeCondition_ = value;
				updateAttributeCondition();
			}
		}

		public SimEquipAutoSelectWeapon weaponCondition
		{
			get{ return weaponCondition_; }
			set
			{
				weaponCondition_ = value;
				updateWeaponCondition();
			}
		}

		public SimEquipAutoSelectStyle styleCondition
		{
			get{ return styleCondition_; }
			set
			{
				styleCondition_ = value;
				updateStyleCondition();
			}
		}


		public void Setup()
		{
			gameObject.SetActive( false );

			isClose = false;
			isOK = false;
			selectNo = -1;
			
			// The three masks are written straight to their fields, so their check marks are not
			// redrawn until the matching property is set or a button is pressed; only the style
			// display is refreshed here.
			hunterCondition_ = SimEquipAutoSelectHunter.All;
			attributeCondition_ = SimEquipAutoSelectAttribute.All;
			weaponCondition_ = SimEquipAutoSelectWeapon.All;
			
			styleCondition_ = SimEquipAutoSelectStyle.GearPower;
			updateStyleCondition();
		}
		
		public void BeginAcceptButtonPress()
		{
			// The handlers index their array with buttonNo, and this class does not assign it, so
			// each button's buttonNo must already match its position in the array.
			foreach ( SimEquipAutoSelectHunterInfo button in _buttonHunter )
			{
				button.button.onPressOn += OnPressHunter;
			}

			foreach ( SimEquipAutoSelectAtributeInfo button in _buttonAtribute )
			{
				button.button.onPressOn += OnPressAttribute;
			}

			foreach ( SimEquipAutoSelectWeaponInfo button in _buttonWeapon )
			{
				button.button.onPressOn += OnPressWeapon;
			}

			foreach ( SimEquipAutoSelectInfo button in _buttonStyle )
			{
				button.button.onPressOn += OnPressStyle;
			}
			
			_buttonClose.onPressOn += OnPressClose;
			_buttonOK.onPressOn += OnPressOK;
			
			isClose = false;
			isOK = false;
			selectNo = -1;
		}

		public void EndAcceptButtonPress()
		{
			foreach ( SimEquipAutoSelectHunterInfo button in _buttonHunter )
			{
				button.button.onPressOn -= OnPressHunter;
			}

			foreach ( SimEquipAutoSelectAtributeInfo button in _buttonAtribute )
			{
				button.button.onPressOn -= OnPressAttribute;
			}

			foreach ( SimEquipAutoSelectWeaponInfo button in _buttonWeapon )
			{
				button.button.onPressOn -= OnPressWeapon;
			}
			
			foreach ( SimEquipAutoSelectInfo button in _buttonStyle )
			{
				button.button.onPressOn -= OnPressStyle;
			}
			
			_buttonClose.onPressOn -= OnPressClose;	
			_buttonOK.onPressOn -= OnPressOK;	
		}

		private void OnPressHunter( int buttonNo )
		{
			SimEquipAutoSelectHunter condition = _buttonHunter[buttonNo].condition;

			// If any bit of condition is already set, all of its bits are cleared; otherwise all
			// are set. A multi-bit button pressed while partly set therefore clears entirely.
			if ( ( hunterCondition_ & condition ) == 0 )
				{
					hunterCondition_ |= condition;
				}
				else
				{
					hunterCondition_ &= ~condition;
				}

			updateHunterCondition();
		}


		private void updateHunterCondition()
		{
			foreach ( SimEquipAutoSelectHunterInfo button in _buttonHunter )
			{
				// A check shows when any of the button's bits is in the mask, so a multi-bit
				// button such as All looks checked while only part of it is set.
				button.check.SetActive( ( button.condition & hunterCondition_ ) != 0 );
			}
		}
		
		private void OnPressAttribute( int buttonNo )
		{
			SimEquipAutoSelectAttribute condition = _buttonAtribute[buttonNo].condition;
			
			if ( ( attributeCondition_ & condition ) == 0 )
				{
					attributeCondition_ |= condition;
				}
				else
				{
					attributeCondition_ &= ~condition;
				}

			updateAttributeCondition();
		}
		private void updateAttributeCondition()
		{
			foreach ( SimEquipAutoSelectAtributeInfo button in _buttonAtribute )
			{
				button.check.SetActive( ( button.condition & attributeCondition_ ) != 0 );
			}
		}
		private void OnPressWeapon( int buttonNo )
		{
			SimEquipAutoSelectWeapon condition = _buttonWeapon[buttonNo].condition;
			
			if ( ( weaponCondition_ & condition ) == 0 )
				{
					weaponCondition_ |= condition;
				}
				else
				{
					weaponCondition_ &= ~condition;
				}

			updateWeaponCondition();
		}
		private void updateWeaponCondition()
		{
			foreach ( SimEquipAutoSelectWeaponInfo button in _buttonWeapon )
			{
				button.check.SetActive( ( button.condition & weaponCondition_ ) != 0 );
			}
		}

		private void OnPressStyle( int buttonNo )
		{
			// Style is a single choice rather than a mask, so the pressed button's value replaces
			// the old one.
			styleCondition_ = _buttonStyle[buttonNo].condition;
			updateStyleCondition();
		}

		private void updateStyleCondition()
		{
			foreach ( SimEquipAutoSelectInfo button in _buttonStyle )
			{
				// Every highlight is switched off first and then the matching one on, so at most
				// one shows unless two buttons share a style.
				button.bg.gameObject.SetActive( false );
				if ( styleCondition_ == button.condition )
				{
					button.bg.gameObject.SetActive( true );
				}
			}

			// Only GearPower, Power and HP have a description; any other style keeps the previous
			// label text.
			if ( styleCondition_ == SimEquipAutoSelectStyle.GearPower )
			{
				_labelStyleDetail.text = SysTextData.GetText( "equip_select_text01" );
			}
			else if ( styleCondition_ == SimEquipAutoSelectStyle.Power )
			{
				_labelStyleDetail.text = SysTextData.GetText( "equip_select_text02" );
			}
			else if ( styleCondition_ == SimEquipAutoSelectStyle.HP )
			{
				_labelStyleDetail.text = SysTextData.GetText( "equip_select_text03" );
			}
		}
		

		private void OnPressClose( int buttonNo )
		{
			isClose = true;
		}

		private void OnPressOK( int buttonNo )
		{
			// All three masks must be non-zero, and an empty one turns OK into close. The style
			// always holds a value, so it is not checked.
			if ( (int)hunterCondition_ == 0 || (int)attributeCondition == 0 || (int)weaponCondition == 0 )
			{
				// 何も選択していない
				isClose = true;

				return;
			}

			isOK = true;
		}
	}
}
