/*
 * Drives a charge button built from four nested parts: a hammer gauge, a stock counter, an attack
 * cooldown button and an edge indicator. OnStart initialises each part and subscribes the gauge's
 * full-max effect to stock changes. Each OnUpdate then ticks the parts in a fixed order and loops
 * the button animation while stock is full. Init, AddStock, ConsumeStock, ModifyGage and
 * ChangeIndicator only set values; the parts redraw on the next OnUpdate through dirty flags.
 */
using UnityEngine;

using Simulation;

namespace Rpg.Battle.Widget
{
	public class PowerChargeButton : RpgIfButton
	{
		[SerializeField] PowerGauge powerGauge = null;
		[SerializeField] PowerStock powerStock = null;
		[SerializeField] AtkButton atkButton = null;
		[SerializeField] Animation anim = null;
		[SerializeField] Indicator indicator = null;

		/// <summary>
		/// ストック所持しているか
		/// </summary>
		private bool HasStock
		{
			get { return powerStock != null ? powerStock.Now > 0 : false; }
		}

		/// <summary>
		/// 攻撃(ストック消費)できるか
		/// ストックがMaxより小さければゲージが最大になっても突っ込めない(押せない)
		/// </summary>
		public bool CanUse
		{
			// Needs at least one stock and a cooldown of exactly 0. AtkButton puts CoolTime back
			// to 0 when its timer runs out.
			get { return (HasStock && atkButton.CoolTime == 0); }//ストック持ってない時にクールタイムなしで溜まってないゲージを押せないように
		}

		protected override void OnStart()
		{
			anim.Stop();
			powerGauge.OnStart(this);
			powerStock.OnStart(this);
			atkButton.OnStart(this);
			indicator.OnStart(this);
			// Raised from PowerStock.OnUpdate after Now or Max changes, with whether stock is
			// full, so the max effect follows the stock.
			powerStock.onStockChange.AddListener(delegate(bool active)
			{
				powerGauge.SetFullMaxEffect(active);
			});
		}

		protected override void OnUpdate()
		{
			powerGauge.OnUpdate(this);
			powerStock.OnUpdate(this);
			atkButton.OnUpdate(this, powerStock.Now, powerStock.IsStockMax);
			indicator.OnUpdate();

			// While stock is full, the animation restarts only after it stops, so it loops.
			// Otherwise it is rewound and stopped every frame.
			if (powerStock.IsStockMax)
			{
				if (!anim.isPlaying)
				{
					anim.Rewind();
					anim.Play();
				}
			}
			else
			{
				anim.Rewind();
				anim.Stop();
			}
		}

		protected override void updateDisplaySelf(bool isDark)
		{
			powerGauge.OnDarkSet(isDark);
		}

		public void Init(int maxStock)
		{
			// These go through the parts' setters, so labels and gauges redraw on the next
			// OnUpdate. Now is 0 here, so setting it before Max is harmless.
			powerGauge.GaugeValue = 0;
			powerStock.Now = 0;
			powerStock.Max = maxStock;
			atkButton.CoolTime = 0;
		}

		public void AddStock()
		{
			// Capped at Max: with Max 3 and Now 3, Now stays 3.
			powerStock.Now = Mathf.Min(powerStock.Now + 1, powerStock.Max);
		}

		public void ConsumeStock(float coolTime, int value)
		{
			// HasStock reads the stock before it is overwritten below, so a cooldown starts only
			// if stock existed before this call. A negative value becomes 0.
			atkButton.CoolTime = HasStock ? coolTime : 0;
			indicator.ChargeTime = HasStock ? coolTime : 0;
			powerStock.Now = Mathf.Max(value, 0);
		}

		public void ChangeIndicator(bool open, float time)
		{
			// ChargeTime is stored even when closed, but Indicator.OnUpdate sets it back to 0 on
			// any frame where IsOpen is false.
			indicator.ChargeTime = time;
			indicator.IsOpen = open;
		}

		/// <summary>
		/// ハンマー(パワーゲージ)増幅を変更したときの描画更新:api通信での描画更新
		/// </summary>
		public void ModifyGage(float gauge)
		{
			powerGauge.GaugeValue = gauge;
		}

		/// <summary>
		/// ゲージ縁の光アイコン
		/// </summary>
		[System.Serializable]
		private class Indicator
		{
			[SerializeField] UISprite chargeTimeIcon = null;
			[SerializeField] GameObject gameObject = null;

			private float timer = 0;
			private bool isShow = false;

			/// <summary>
			/// クールタイム
			/// </summary>
			public float ChargeTime { get; set; }

			/// <summary>
			/// クールタイム中かどうか
			/// </summary>
			public bool IsCoolTime
			{
				get { return ChargeTime > 0; }
			}

			/// <summary>
			/// Open中かどうか
			/// </summary>
			public bool IsOpen { get; set; }

			public void OnStart(RpgIfButton btn)
			{
				ChargeTime = 0;
				chargeTimeIcon.fillAmount = 0;
				gameObject.SetActive(false);
				isShow = false;
			}

			public void OnUpdate()
			{
				// Fills only while a charge time is pending and IsOpen is set. The fill falls
				// linearly from 1 to 0: with ChargeTime 2 and 0.5 s elapsed it is 0.75. When the
				// time runs out, the values reset and the next frame hides the icon.
				if (ChargeTime > 0 && IsOpen)
				{
					if (!isShow)
					{
						Show();
					}
					timer += Time.deltaTime;
					float value = timer / ChargeTime;
					if (value < 1)
					{
						chargeTimeIcon.fillAmount = Mathf.Lerp(1, 0, value);
					}
					else
					{
						chargeTimeIcon.fillAmount = 0;
						timer = 0;
						ChargeTime = 0;
					}
				}
				else
				{
					chargeTimeIcon.fillAmount = 0;
					timer = 0;
					ChargeTime = 0;
					if (isShow)
					{
						Hide();
					}
				}
			}

			public void Show()
			{
				if (isShow) { return; }
				isShow = true;
				gameObject.SetActive(true);
			}

			public void Hide()
			{
				if (!isShow) { return; }
				isShow = false;
				gameObject.SetActive(false);
			}
		}


		/// <summary>
		/// ハンマーゲージ
		/// </summary>
		[System.Serializable]
		private class PowerGauge
		{
			[SerializeField]
			private RpgIfGauge gauge = null;
			[SerializeField]
			private RpgIfGauge subGauge = null;
			[SerializeField]
			private UISprite dark = null;

			[SerializeField]
			private GameObject maxRoot = null;

			private float _gaugeValue;
			private bool gaugeUpdate = false;
			private bool isFullMax = false;

			/// <summary>
			/// ハンマーゲージ
			/// </summary>
			public float GaugeValue
			{
				get
				{
					return _gaugeValue;
				}
				set
				{
					// Only a changed value sets the dirty flag. Values above 1 are stored as 1;
					// negative values pass through.
					if (_gaugeValue != value)
					{
						_gaugeValue = Mathf.Min(1f, value);
						gaugeUpdate = true;
					}
				}
			}

			void Init()
			{
				gauge.amount = 0;
				subGauge.amount = 0;
				maxRoot.gameObject.SetActive(false);
			}

			public void OnStart(RpgIfButton btn)
			{
				Init();
			}

			public void OnUpdate(RpgIfButton btn)
			{
				if (gaugeUpdate)
				{
					gauge.amount = _gaugeValue;
					subGauge.amount = _gaugeValue;
					gaugeUpdate = false;
				}
				// Once the value reaches 1 while the full-max effect is off, both displayed
				// amounts go back to 0 and maxRoot is hidden each frame, while _gaugeValue itself
				// stays at 1.
				if (_gaugeValue >= 1f && !isFullMax)
				{
					Init();
				}
			}

			public void OnDarkSet(bool isDark)
			{
				dark.enabled = isDark;
			}

			public void SetFullMaxEffect(bool active)
			{
				isFullMax = active;
				maxRoot.gameObject.SetActive(isFullMax);
			}
		}


		/// <summary>
		/// ハンマーストック
		/// </summary>
		[System.Serializable]
		private class PowerStock
		{
			[SerializeField]
			private UILabel stock = null;
			[SerializeField]
			private UILabel tmpStock = null;

			private bool doUpdate = false;
			private int _max = 0;
			private int _now = 0;

			public OnStockChange onStockChange = new OnStockChange();
			public class OnStockChange : UnityEngine.Events.UnityEvent<bool>
			{

			}

			/// <summary>
			/// 最大値未満ならばクールタイムなしでGetストックできない、Modifyストックで増えない
			/// </summary>
			public bool IsStockMax
			{
				// True whenever Now equals Max, including 0/0 before a maximum is set.
				get { return Max == Now; }
			}

			/// <summary>
			/// ストック最大数
			/// 次の変更のきっかけをくれそうなのでメソッドではなくプロパティに。
			/// </summary>
			public int Max
			{
				get
				{
					return _max;
				}
				set
				{
					if (_max != value)
					{
						doUpdate = true;
						_max = value;
					}
				}
			}

			/// <summary>
			/// 現在ストック数
			/// </summary>
			public int Now
			{
				get
				{
					return _now;
				}
				set
				{
					if (_now != value)
					{
						doUpdate = true;
						// Clamped only by the current Max, so set Max first. With Max 0, setting
						// Now to 2 stores 0. The change check compares the raw value, so with Now
						// 3 and Max 3, setting 5 stores 3 and still marks an update.
						_now = Mathf.Min(Max, value);
					}
				}
			}

			public void OnStart(RpgIfButton btn)
			{
				SetText();
			}

			public void OnUpdate(RpgIfButton btn)
			{
				if (doUpdate)
				{
					// Refreshes the labels and raises the event at most once per frame, after the
					// text is updated.
					doUpdate = false;
					SetText();
					onStockChange.Invoke(IsStockMax);
				}
			}

			public void SetText()
			{
				stock.text = string.Format("{0}/{1}", Now, Max);
				// The duplicate label is visible only at full stock and copies the main text.
				tmpStock.alpha = IsStockMax ? 1 : 0;
				tmpStock.text = stock.text;

			}
		}


		/// <summary>
		/// 左右の攻撃可能ボタン
		/// </summary>
		[System.Serializable]
		private class AtkButton
		{
			[SerializeField] UISprite dispIcon = null;
			[SerializeField] UISprite coolTimeIcon = null;
			[SerializeField] UISprite btnEffect = null;

			private float timer = 0;

			/// <summary>
			/// クールタイム
			/// </summary>
			public float CoolTime { get; set; }

			/// <summary>
			/// クールタイム中かどうか
			/// </summary>
			public bool IsCoolTime
			{
				get { return CoolTime > 0; }
			}

			public void OnStart(RpgIfButton btn)
			{
				CoolTime = 0;
				dispIcon.spriteName = string.Format("spr_hammer_icon_00", "");
				coolTimeIcon.spriteName = string.Format("spr_sub_01", "");
				coolTimeIcon.fillAmount = 0;
				btnEffect.enabled = false;
			}

			public void OnUpdate(RpgIfButton btn, int stock, bool isMax)
			{
				// The base fill is 0 with stock and 1 without. During a cooldown this is
				// overridden by the progress: CoolTime 1.5 with 0.3 s elapsed gives 0.8.
				if (stock > 0)
				{
					coolTimeIcon.fillAmount = 0;
				}
				else
				{
					coolTimeIcon.fillAmount = 1;
				}
				btnEffect.enabled = isMax;
				if (CoolTime > 0)
				{
					timer += Time.deltaTime;
					float value = timer / CoolTime;
					if (value < 1)
					{
						coolTimeIcon.fillAmount = Mathf.Lerp(1, 0, value);
					}
					else
					{
						coolTimeIcon.fillAmount = 0;
						timer = 0;
						CoolTime = 0;
					}
				}
				// Disabled while any fill remains, which includes the whole time there is no
				// stock.
				btn.secretaryDisable = coolTimeIcon.fillAmount > 0 ? true : false;
			}
		}
	}
}
