/*
 * Shows a damage number as digit sprites and destroys its own GameObject when the effect animation
 * stops. Play draws the digits, starts the animation and raises isPlaying_; Update then waits for
 * the animation to end.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RPG画面　インターフェース　ダメージ数値
	/// </summary>
	public class RpgIfDamage : MonoBehaviour {

		private const int MinNumber = 0;
		private const int MaxNumber = 9999;
		private int			number_;
		private bool 		isPlaying_;

		[SerializeField] private UISprite[] _sprNumberOdd;
		[SerializeField] private UISprite[] _sprNumberEven;
		[SerializeField] private Animation  _animationEffect;
		public void Play(int number, bool isMyOperation) 
		{
			setNumber_ (number, isMyOperation ? Color.white : Color.white);
			_animationEffect.Play ();
			isPlaying_ = true;
		}

		public int			number
		{
			get
			{
				return number_;
			}
		}

		void Update()
		{
			// Checking isPlaying_ keeps the object alive until Play has been called at least once.
			if (isPlaying_ && !_animationEffect.isPlaying) {
				isPlaying_ = false;
				Destroy (gameObject);
			}
		}

		/// <summary>
		/// 値をセットして数字スプライトを表示する
		/// </summary>
		/// <param name="number">数値</param>
		/// <param name="color">数字の色</param>
		void setNumber_(int number, Color color) 
		{
			// The value is clamped to 0..9999, so it has at most four digits.
			number = Mathf.Clamp (number, MinNumber, MaxNumber);
			number_ = number;
			// Every sprite is disabled first, so digits left from a previous value never stay
			// visible.
			foreach (UISprite s in _sprNumberOdd) s.enabled = false;
			foreach (UISprite s in _sprNumberEven) s.enabled = false;
			// One- and three-digit values use the odd set and two- and four-digit values use the
			// even set, with digits filled from the ones place at the highest index. For 345,
			// Odd[2]=5, Odd[1]=4 and Odd[0]=3.
			if (number <= 9) {
				number = setSpriteNumber_ (_sprNumberOdd [1], number, color);
				return;
			} 
			if (number <= 99) {
				number = setSpriteNumber_ (_sprNumberEven [2], number, color);
				number = setSpriteNumber_ (_sprNumberEven [1], number, color);
				return;
			} 
			if (number <= 999) {
				number = setSpriteNumber_ (_sprNumberOdd [2], number, color);
				number = setSpriteNumber_ (_sprNumberOdd [1], number, color);
				number = setSpriteNumber_ (_sprNumberOdd [0], number, color);
				return;
			} 
			{
				number = setSpriteNumber_ (_sprNumberEven [3], number, color);
				number = setSpriteNumber_ (_sprNumberEven [2], number, color);
				number = setSpriteNumber_ (_sprNumberEven [1], number, color);
				number = setSpriteNumber_ (_sprNumberEven [0], number, color);
			}
		}

		int setSpriteNumber_(UISprite sprite, int number, Color color)
		{
			sprite.enabled = true;
			sprite.spriteName = "2d_damage_num_" + (number % 10).ToString();
			sprite.color = color;
			// Returns the remaining higher digits, so the next call draws the next digit: 345
			// becomes 34.
			return number / 10;
		}
	}
}
