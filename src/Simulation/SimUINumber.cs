/*
 * Renders an integer as a row of digit sprites, optionally using a second sprite set when the
 * number has an even character count. Each setter redraws only on a real change, and Start draws
 * the initial state. The drawing is done by the SetNumberSprite extension, using the name format,
 * zero fill, alignment and sign sprite names.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUINumber : MonoBehaviour
	{
		[SerializeField]
		UISprite[] _sprites;
		[SerializeField]
		UISprite[] _spritesEven;
		[SerializeField]
		int _number;
		[SerializeField]
		bool _isDisplay = true;
		[SerializeField]
		string _spriteNameFormat;
		[SerializeField]
		bool _isZeroFill;
		[SerializeField]
		bool _isAlignLeft;
		[SerializeField]
		string _spriteNameMinus;
		[SerializeField]
		string _spriteNamePlus;

		public int number
		{
			get { return _number; }
			set { if ( _number != value ) { _number = value; updateDisplay_(); } }
		}
		
		public bool isDisplay
		{
			get { return _isDisplay; }
			set { if ( _isDisplay != value ) { _isDisplay = value; updateDisplay_(); } }
		}
		
		public bool isZeroFill
		{
			get { return _isZeroFill; }
			set { if ( _isZeroFill != value ) { _isZeroFill = value; updateDisplay_(); } }
		}
		
		public bool isAlignLeft
		{
			get { return _isAlignLeft; }
			set { if ( _isAlignLeft != value ) { _isAlignLeft = value; updateDisplay_(); } }
		}
		
		public string spriteNameMinus
		{
			get { return _spriteNameMinus; }
			set { if ( _spriteNameMinus != value ) { _spriteNameMinus = value; updateDisplay_(); } }
		}
		
		public string spriteNamePlus
		{
			get { return _spriteNamePlus; }
			set { if ( _spriteNamePlus != value ) { _spriteNamePlus = value; updateDisplay_(); } }
		}

		void Start()
		{
			updateDisplay_();
		}

		void OnDestroy()
		{
		}

		void updateDisplay_()
		{
			// When hidden, both sprite sets are disabled.
			if ( !_isDisplay )
			{
				Array.ForEach( _sprites, ( UISprite sprite ) => { sprite.enabled = false; } );
				Array.ForEach( _spritesEven, ( UISprite sprite ) => { sprite.enabled = false; } );
			}
			else
			{
				var sprites = _sprites;
				// The even set is used when it has sprites and the decimal string length is even:
				// 42 has length 2 and uses _spritesEven, 123 has length 3 and uses _sprites. The
				// minus sign counts, so -5 also selects the even set.
				if ( _spritesEven.Length > 0 && _number.ToString().Length %2 == 0 )
				{
					sprites = _spritesEven;
					// The set that is not used is disabled, so only one row shows.
					Array.ForEach( _sprites, ( UISprite sprite ) => { sprite.enabled = false; } );
				}
				else
				{
					Array.ForEach( _spritesEven, ( UISprite sprite ) => { sprite.enabled = false; } );
				}
				sprites.SetNumberSprite( _number, _spriteNameFormat, _isZeroFill, _isAlignLeft, _spriteNameMinus, _spriteNamePlus );
			}
		}
	}
}
