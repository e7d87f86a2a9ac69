/*
 * An animated combo-hit counter run as a state machine: None to Show, Show to Stay, Stay and Lvup
 * back and forth, and Hide back to None. SetNumber and every Update advance it one step. A number
 * of 0 in any visible state starts the out animation, and the object deactivates itself once that
 * ends. Because Start deactivates the object and Update does not run while it is inactive, only
 * SetNumber can leave None.
 */
using DRAROTEC;
using UnityEngine;

namespace Rpg
{
	public class RpgIfCombo : MonoBehaviour
	{
		public enum State
		{
			None,
			Show,
			Stay,
			Hide,
			Lvup,
		}

		const int MinNumber = 0;
		const int MaxNumber = 9999;

		[SerializeField]
		UISprite[] _spriteNumber;
		[SerializeField]
		UISprite[] _spriteNumberEffect;
		[SerializeField]
		UISprite[] _spriteBase;
		[SerializeField]
		UnityEngine.Animation _animation;
		[SerializeField]
		Transform[] _trsUnits;
		
		public State state { get; private set; }

		int number_;
		int comboEffect_;
		int prevComboEffect_;

		public void SetNumber(int number, int comboEffect)
		{
			number_ = number;
			comboEffect_ = comboEffect;
			updateState_();
		}
		
		void Start()
		{
			state = State.None;
			this.gameObject.SetActive( false );
		}
		
		void updateState_()
		{
			// Negative numbers show as 0 and anything above 9999 shows as 9999.
			int number = Mathf.Clamp( number_, 0, MaxNumber );
			// Update also calls this method, so a change is seen only on the first step after
			// SetNumber, and only the Stay state acts on it.
			bool isComboEffectChanged = prevComboEffect_ != comboEffect_;
			prevComboEffect_ = comboEffect_;

			switch( state )
			{
			case State.None:
				if ( number > 0 ) {
					foreach( var unit in this._trsUnits )
					{
						unit.Initialize();
					}

					this.gameObject.SetActive( true );
					setNumberSprite_(number);
					_animation.Play( "2d_combo_ef" );
					
					state = State.Show;
				}
				break;
			case State.Show:
				if ( number == 0 ) {
					_animation.Play( "2d_combo_ef_out" );
					
					state = State.Hide;
				} else {
					setNumberSprite_(number);
					
					// Show moves to Stay once the intro clip has finished.
					if ( _animation.IsPlaying( "2d_combo_ef" ) == false ) {
						_animation.Play( "2d_combo_ef_stay" );
						
						state = State.Stay;
					}
				}
				break;
			case State.Stay:
				if ( number == 0 ) {
					_animation.Play( "2d_combo_ef_out" );
					
					state = State.Hide;
				} else {
					setNumberSprite_( number );
					
					if ( isComboEffectChanged ) {
						_animation.Play( "2d_combo_ef_lvup" );

						state = State.Lvup;
					}
				}
				break;
			case State.Lvup:
				if ( number == 0 ) {
					_animation.Play( "2d_combo_ef_out" );
					
					state = State.Hide;
				} else {
					setNumberSprite_(number);
					
					if ( _animation.IsPlaying( "2d_combo_ef_lvup" ) == false ) {
						_animation.Play( "2d_combo_ef_stay" );

						state = State.Stay;
					}
				}
				break;
			case State.Hide:
				// In Hide the number is ignored, so a combo arriving during the fade-out is shown
				// only after the state returns to None.
				if ( _animation.IsPlaying( "2d_combo_ef_out" ) == false ) {
					this.gameObject.SetActive( false );

					state = State.None;
				}
				break;
			}
		}
		
		void Update()
		{
			updateState_();
		}
		
		void setNumberSprite_(int number)
		{
			SysUIUtil.SetNumberSprite(_spriteNumber, number, "2d_btl_combo_nm_0{0}");
			SysUIUtil.SetNumberSprite(_spriteNumberEffect, number, "2d_btl_combo_nm_0{0}_a");
			setSpriteColor_(number);
		}
		
		void setSpriteColor_(int number)
		{
			Color color = new Color(1f, 1f, 1f, 1f);

			//!< ヒットカウントによって色を変える
			if(number < 10) {
				color = new Color(1f, 1f, 1f, 1f);
			}else if(number < 20) {
				color = new Color(0f, 255/255f, 40/255f, 1f);
			}else if(number < 40) {
				color = new Color(100/255f, 220/255f, 255/255f, 1f);
			}else{ 
				color = new Color(220/255f, 130/255f, 255/255f, 1f);
			}
			
			// 数字
			foreach ( UISprite sprite in _spriteNumber ) {
				sprite.color = color;
			}
			
			// 背景
			foreach ( UISprite sprite in _spriteBase ) {
				sprite.color = color;
			}
		}
	}
}
