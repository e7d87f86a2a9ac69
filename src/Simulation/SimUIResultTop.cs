using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// クエスト結果画面の上部
    /// </summary>
    public class SimUIResultTop : MonoBehaviour
    {
		[SerializeField]
		private UILabel _labelGold;			// 獲得ゴールド
		[SerializeField]
		private UITweener _tweenerGold;		// 獲得ゴールドのトゥウィーン
		[SerializeField]
		private UILabel _labelGoldEf;		// ゴールドのエフェクト側
		[SerializeField]
		private UILabel _labelExp;			// 獲得経験値
		[SerializeField]
		private UITweener _tweenerExp;		// 獲得経験値のトゥウィーン
		[SerializeField]
		private UILabel _labelExpEf;		// 経験のエフェクト側
		[SerializeField]
		private UILabel _labelLevel;		// レベル
		[SerializeField]
		private UILabel _labelExpLeft;		// 次のレベルまでの経験値
		[SerializeField]
		private UISlider _sliderExp;		// 経験値進捗バー
		[SerializeField]
		private UILabel _labelConti;		// 逆転扉のコンティニュー回数
		[SerializeField]
		private UILabel _labelContiGold;	// 逆転扉のコンティニューゴールド
		[SerializeField]
		private Animation _animContiNum;	// 逆転扉のコンティニュー回数アニメーション
		[SerializeField]
		private UILabel _labelGuildAttr;	// 所属属性
		[SerializeField]
		private UILabel _labelGuildExp;		// 属性経験値
		[SerializeField]
		private UITweener _tweenerGuildExp;				// 属性経験値トゥイーン
		[SerializeField]
		private UILabel _labelGuildExpEf;	// 属性経験値のエフェクト  

		/// <summary>
		/// ゴールド
		/// </summary>
		public int gold
		{
			// The main label and its effect label always get the same text, so the effect copy
			// never shows a stale number.
			set { _labelGold.text = _labelGoldEf.text = value.ToString(); }
		}

		/// <summary>
		/// 経験値
		/// </summary>
		public int exp
		{
			set { _labelExp.text = _labelExpEf.text = value.ToString(); }
		}

		/// <summary>
		/// レベル
		/// </summary>
		public int level
		{
			// The text is shown with a "Lv." prefix; for example, 12 becomes "Lv.12".
			set { _labelLevel.text = "Lv." + value.ToString(); }
		}

		/// <summary>
		/// 次のレベルまでに必要な経験値
		/// </summary>
		public int expLeft
		{
			set { _labelExpLeft.text = value.ToString(); }
		}	

		/// <summary>
		/// 経験値進捗バー
		/// </summary>
		public float expRate
		{
			// This is passed straight to the slider with no clamping, so callers supply the
			// progress fraction.
			set { _sliderExp.value = value; }
		}

		/// <summary>
		/// ゴールドラベル
		/// </summary>
		public UILabel goldEf
		{
			get { return _labelGoldEf; }
		}

		/// <summary>
		/// ゴールドトゥイーナ
		/// </summary>
		public UITweener goldTw
		{
			get { return _tweenerGold; }
		}

		/// <summary>
		/// 経験値ラベル
		/// </summary>
		public UILabel expEf
		{
			get { return _labelExpEf; }
		}

		/// <summary>
		/// 経験値トゥイーナ
		/// </summary>
		public UITweener expTw
		{
			get { return _tweenerExp; }
		}

		/// <summary>
		/// 属性ラベル
		/// </summary>
		public UILabel labelGuildAttr
		{
			get { return _labelGuildAttr; }
		}

		/// <summary>
		/// 属性経験値
		/// </summary>
		public int guildExp
		{
			set
			{
				// A negative value means there is no figure to show, so both labels get "---"
				// instead of the number.
				if(value < 0)
					_labelGuildExp.text = _labelGuildExpEf.text = "---";
				else
					_labelGuildExp.text = _labelGuildExpEf.text = value.ToString();		  				
			}
		}

		/// <summary>
		/// 属性経験値ラベル
		/// </summary>
		public UILabel guildExpEf
		{
			// This returns the main guild-experience label, not the effect label.
			get { return _labelGuildExp; }
		}

		/// <summary>
		/// 属性経験値トゥイーナ
		/// </summary>
		public UITweener guildExpTw
		{
			get { return _tweenerGuildExp; }
		}
	}
}
