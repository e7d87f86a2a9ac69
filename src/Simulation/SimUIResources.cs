/*
 * Drives the header resource display: level, name, experience and stamina bars and numbers, the
 * stamina countdown, three license icons, gold and gear totals, and the support panel. Each public
 * setter writes straight to its serialized UI widget. Bars are clamped to 0..1 and totals are
 * capped at their MAX constants. Each license setter maps a LICENSE state onto a pair of sprites.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
// SimUIResources =============================================================
public class SimUIResources : MonoBehaviour
{
	/// <summary>
	/// For each license, the state chooses which of its two sprites are enabled.
	/// </summary>
	public enum LICENSE {
		NONE	= 0,
		NG		= 1,
		OK		= 2,
	}

	public const int MAX_GOLD = 999999999;
	public const int MAX_GEAR = 9999999;

	SimUICommonIcon commonIcon_ = null;

	[SerializeField]
	private UILabel _labelResourceLevel;
	[SerializeField]
	private UILabel _labelResourceName;
	[SerializeField]
	private UILabel _labelResourceExp;
	[SerializeField]
	private UILabel _labelResourceStamina;
	
	[SerializeField]
	private UISprite _labelResourceLicense1;
	[SerializeField]
	private UISprite _labelResourceLicense1d;
	[SerializeField]
	private UISprite _labelResourceLicense2;
	[SerializeField]
	private UISprite _labelResourceLicense2d;
	[SerializeField]
	private UISprite _labelResourceLicense3;
	[SerializeField]
	private UISprite _labelResourceLicense3d;

	[SerializeField]
	private UILabel _labelResourceGold;
	[SerializeField]
	private UILabel _labelResourceGear;
	[SerializeField]
	private UILabel _labelStaminaTime;
	[SerializeField]
	private GameObject _goStaminaTime;

	[SerializeField]
	private UISprite _sprStaminaBar;
	[SerializeField]
	private UISprite _sprExpBar;
	[SerializeField]
	private Animation _rootAnimation;

	[SerializeField]
	private SimUIButton _buttonSupport;
	[SerializeField]
	private GameObject _goSupportInactive;
	[SerializeField]
	private GameObject _goSupportActive;
	[SerializeField]
	private Transform _transSupportItem;
	[SerializeField]
	private UILabel _labelSupportTime;

	// Leve1表示
	public int level {
		set {
			this._labelResourceLevel.text = value.ToString();
		}
	}

	// 名前
	public string name {
		set {
			this._labelResourceName.text = value;
		}
	}

	// 経験値値
	public float expBar {
		set {
			// Clamp01 keeps the fill in 0..1; e.g. 1.3 gives a full bar.
			this._sprExpBar.fillAmount = Mathf.Clamp01(value);
		}
	}

	// 経験値(数字)
	public void SetExp(int exp, int expMax)
	{
		this._labelResourceExp.text = "{0}/{1}".FormatString(exp, expMax);
	}

	// 体力表示(表示数字を設定)
	public void SetStamina(int stamina, int staminaMax)
	{
		// Stamina above the maximum shows the excess separately; e.g. 120 of 100 reads "100/100
		// (+20)".
		if (staminaMax >= stamina) {
			this._labelResourceStamina.text = "{0}/{1}".FormatString(stamina, staminaMax);
		} else {
			this._labelResourceStamina.text = "{0}/{0} (+{1})".FormatString(staminaMax, stamina - staminaMax);
		}
	}

	// 体力回復タイム(秒)
	public int staminaTime {
		set {
			// A negative value hides the countdown and writes no text.
			this._goStaminaTime.SetActive((value >= 0));

			if (value < 0) {
				return;
			}

			// The first field is value / 60 and the second is value % 60, padded to two digits;
			// e.g. 125 gives "2:05".
			int sec = value / 60;
			int min = value % 60;

			// A first field of 100 or more shows "99:59" instead; e.g. 6000 is capped this way.
			if (sec >= 100) {
				sec = 99;
				min = 59;
			}
			
			this._labelStaminaTime.text = "{0}:{1:D2}".FormatString(sec, min);
		}
	}

	// 体力ゲージ(0～1)
	public float staminaBar {
		set {
			this._sprStaminaBar.fillAmount = Mathf.Clamp01(value);
		}
	}

	// ライセンス1
	public LICENSE license1 {
		set {
			if (this._labelResourceLicense1 == null || this._labelResourceLicense1d == null) {
				return;
			}

			// NONE hides both sprites, NG shows both and OK shows only the first; the setter
			// returns early if either sprite is unassigned. The same mapping holds for licenses 2
			// and 3.
			if (value == LICENSE.NONE) {
				this._labelResourceLicense1.enabled = false;
				this._labelResourceLicense1d.enabled = false;
			} else if (value == LICENSE.NG) {
				this._labelResourceLicense1.enabled = true;
				this._labelResourceLicense1d.enabled = true;
			} else if (value == LICENSE.OK) {
				this._labelResourceLicense1.enabled = true;
				this._labelResourceLicense1d.enabled = false;
			}
		}
	}
	
	// ライセンス2
	public LICENSE license2 {
		set {
			if (this._labelResourceLicense2 == null || this._labelResourceLicense2d == null) {
				return;
			}

			if (value == LICENSE.NONE) {
				this._labelResourceLicense2.enabled = false;
				this._labelResourceLicense2d.enabled = false;
			} else if (value == LICENSE.NG) {
				this._labelResourceLicense2.enabled = true;
				this._labelResourceLicense2d.enabled = true;
			} else if (value == LICENSE.OK) {
				this._labelResourceLicense2.enabled = true;
				this._labelResourceLicense2d.enabled = false;
			}
		}
	}

	// ライセンス3
	public LICENSE license3 {
		set {
			if (this._labelResourceLicense3 == null || this._labelResourceLicense3d == null) {
				return;
			}

			if (value == LICENSE.NONE) {
				this._labelResourceLicense3.enabled = false;
				this._labelResourceLicense3d.enabled = false;
			} else if (value == LICENSE.NG) {
				this._labelResourceLicense3.enabled = true;
				this._labelResourceLicense3d.enabled = true;
			} else if (value == LICENSE.OK) {
				this._labelResourceLicense3.enabled = true;
				this._labelResourceLicense3d.enabled = false;
			}
		}
	}

	// ゴールド
	public int gold {
		set {
			// Values above MAX_GOLD are shown as the cap; e.g. 1234567890 reads 999999999. gear
			// works the same way with MAX_GEAR.
			this._labelResourceGold.text = Clamp(value, MAX_GOLD).ToString();
		}
	}

	// ジェム
	public int gear {
		set {
			this._labelResourceGear.text = Clamp(value, MAX_GEAR).ToString();
		}
	}

	// アニメーションの取得
	public Animation inAnimation {
		get {
			return _rootAnimation;
		}
	}

	public SimUIButton buttonSupport {
		get {
			return this._buttonSupport;
		}
	}

	// Support起動中(アイテム表示)
	public bool isSupportActive {
		set {
			this._goSupportInactive.SetActive(!value);
			this._goSupportActive.SetActive(value);
		}
	}

	// Support中アイテムの設定
	public void setSupportItem(int itemId) {
		// The icon is created once under the support item transform and reused, so later calls
		// only change the item shown.
		if (this.commonIcon_ == null) {
			this.commonIcon_ = SimObjectPool.CreateCommonIcon(this._transSupportItem);
			this.commonIcon_.depth = 20;
		}
		this.commonIcon_.Setup(itemId, 1, false); // アイテム表示
	}

	// Support時間
	public int setSupportTime {
		set {
			// Values under 60 go through the seconds text; anything else is shown as whole
			// minutes, e.g. 150 gives 2.
			this._labelSupportTime.text = value < 60 ? SysTextData.GetText("common_second", value % 60) : SysTextData.GetText("common_minute", value / 60);
		}
	}

	// サポート回数
	public int setSupportNum {
		set {
			// Writes the same label as setSupportTime, so whichever setter runs last decides the
			// text.
			this._labelSupportTime.text = SysTextData.GetText("common_times", value);
		}
	}

	// 数字のクランプ
	public int Clamp(int num,int max){
		// Any value above max is returned as max.
		num = num >= -max ? num : max;
		return num <= max ? num : max;
	}
}

} // namespace Simulation
