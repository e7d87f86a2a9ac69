/*
 * Drives a monster's stage info panel: name, attribute icon, life and stun gauges, stat up/down
 * icons and passive-ability icons. Life uses a single bar labelled with exact HP, or a stack of
 * coloured bars when MaxGaugeCount is at least 2. The Life setter only raises a trailing
 * lifeDiffGauge, and Update drains it toward lifeGauge every frame. Stat icons reuse a fixed
 * sprite pool filled between BeginUpdateStatusIcons and EndUpdateStatusIcons. Passive icons are
 * instantiated under the grid and removed by BeginInitializeStatusIcons or CrearPassiveIcon.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	public class BattleStageInfoView : MonoBehaviour
	{
		public enum Status
		{
			Power,
			Speed,
			Defence,
			Critical,
			PoisonTolerance,
			BlindTolerance,
			WeakTolerance,
			AngryTolerance,
			ShrinkTolerance,
			StruggleTolerance,
			StunTolerance,
			SleepTolerance,
			FlamesTolerance,
			FreezeTolerance,
			BindTolerance,
			ShockTolerance,
		}

		[SerializeField]
		private UISprite attrIcon = null;
		
		[SerializeField]
		private UILabel monsterName = null;
		
		[SerializeField]
		private Animation lifeAnim = null;
		
		[SerializeField]
		private RpgIfGauge lifeGauge = null;
		
		[SerializeField]
		private UISprite LifeGaugeSprite = null;
		
		[SerializeField]
		private UISprite LifeGaugeBgSprite = null;
		
		[SerializeField]
		private UISprite LifeGaugeMaxBgSprite = null;
		
		[SerializeField]
		private UILabel HpRemain = null;

		[SerializeField]
		private UILabel GaugeCount = null;

		/// <summary>
		/// Gap below which Update snaps lifeDiffGauge onto lifeGauge instead of easing it.
		/// </summary>
		[SerializeField]
		private float deltaDiff = 0.01f;
		
		/// <summary>
		/// Fraction of the remaining gap removed per frame while easing; with 0.03 and a gap of
		/// 0.5, the trail drops 0.015 that frame.
		/// </summary>
		[SerializeField]
		private float multiDiff = 0.03f;
		
		[SerializeField]
		private RpgIfGauge lifeDiffGauge = null;
		
		[SerializeField]
		private RpgIfGauge stunGauge = null;
		
		[SerializeField]
		private UIGrid statusRoot = null;
		
		[SerializeField]
		private UISprite[] statusIcons = null;

		/// <summary>
		/// Total bar value num that the trail was last raised to; reset to 0 when life reaches
		/// zero.
		/// </summary>
		private float	beforeTotalGaugeValue;

		/// <summary>
		/// Ceiling(num) from the previous Life update, used to detect a drop into a lower bar.
		/// </summary>
		private int		beforeBarCount;

		private Transform statusRootCache = null;
		
		private GameObject passiveIconPrefab = null;
		
		private int statusIconCount = 0;
		
		private List<PassiveAbilityIconView> passiveIconList = new List<PassiveAbilityIconView>();

		/// <summary>
		/// Index into the repeating bar palette; MAX is the cycle length used in the modulo inside
		/// Life.
		/// </summary>
		public enum HpColor
		{
			skyBlue		= 0,
			green		= 1,
			yellowGreen = 2,
			orange		= 3,
			pink		= 4,
			purple		= 5,

			MAX			= 6,
		}
		
		public float MaxGaugeCount = 0;

		public long MaxLife = 0;

		public long LifeValue = 0;

		public int AttrIcon
		{
			set { SetAttrIcon( value ); }
		}

		public string MonsterName
		{
			set
			{
				if ( monsterName != null )
				{
					monsterName.text = value;
				}
			}
		}
		
		/// <summary>
		/// In multi-bar mode value is scaled to num = value * MaxGaugeCount. The ceiling of num is
		/// the shown bar count and its fractional part fills the front bar.
		/// </summary>
		public float Life
		{
			set
			{
				if (MaxGaugeCount >= 2f)
				{
					HpRemain.text = string.Empty;

					Color barColor = new Color();
					Color barBgColor = new Color();

					float num = value;
					num *= MaxGaugeCount;

					if (num == 0f)
					{
						beforeTotalGaugeValue = num;
					}

					// Last bar: fixed colours, no back bar and no count label.
					if (num == 0f || System.Math.Ceiling((double)num) == 1)
					{
						ColorUtility.TryParseHtmlString("#FFEE4A",out barColor);
						ColorUtility.TryParseHtmlString("#8E3030",out barBgColor);

						LifeGaugeSprite.spriteName		= "slc_monster_hp_bar_03";
						LifeGaugeBgSprite.spriteName	= "slc_monster_hp_bar_03";
						LifeGaugeBgSprite.gameObject.SetActive(false);
						
						GaugeCount.text		= string.Empty;
					}
					else if (System.Math.Ceiling((double)num) == 2)
					{
						// The front bar takes palette index (Truncate(num)+1) % MAX, so num 1.5
						// gives 2 (yellowGreen), drawn over the fixed last-bar colour.
						HpColor barBgColorEnum	= (HpColor)System.Enum.ToObject(typeof(HpColor),((int)((System.Math.Truncate((double)num)+1) % (double)HpColor.MAX)));

						ColorUtility.TryParseHtmlString(GetColorFromEnum(barBgColorEnum),out barColor);

						ColorUtility.TryParseHtmlString("#FFEE4A",out barBgColor);

						LifeGaugeSprite.spriteName		= "slc_monster_hp_bar_07";
						LifeGaugeBgSprite.spriteName	= "slc_monster_hp_bar_03";
						LifeGaugeBgSprite.gameObject.SetActive(true);
						
						GaugeCount.text		= "×" + System.Math.Ceiling((double)num).ToString();
					}
					else
					{
						// Front and back use consecutive palette entries. num 3.4 gives front 4
						// (pink), back 3 (orange) and label ×4.
						HpColor barColorEnum	= (HpColor)System.Enum.ToObject(typeof(HpColor),((int)((System.Math.Truncate((double)num)+1) % (double)HpColor.MAX)));
						HpColor barBgColorEnum	= (HpColor)System.Enum.ToObject(typeof(HpColor),((int)(System.Math.Truncate((double)num) % (double)HpColor.MAX)));

						ColorUtility.TryParseHtmlString(GetColorFromEnum(barColorEnum),out barColor);
						ColorUtility.TryParseHtmlString(GetColorFromEnum(barBgColorEnum),out barBgColor);

						LifeGaugeSprite.spriteName		= "slc_monster_hp_bar_07";
						LifeGaugeBgSprite.spriteName	= "slc_monster_hp_bar_07";
						LifeGaugeBgSprite.gameObject.SetActive(true);
						
						GaugeCount.text		= "×" + System.Math.Ceiling((double)num).ToString();
					}

					// Only on the topmost bar of a fractional MaxGaugeCount, fillAmount is 1 minus
					// that fraction, so 3.25 gives 0.75.
					if (System.Math.Ceiling((double)num) == System.Math.Ceiling((double)MaxGaugeCount) &&
						MaxGaugeCount % 1f != 0f)
					{
						LifeGaugeMaxBgSprite.gameObject.SetActive(true);

						LifeGaugeMaxBgSprite.fillAmount	= 1.0f - ( MaxGaugeCount - (float)System.Math.Truncate((double)MaxGaugeCount) );
					}
					else
					{
						LifeGaugeMaxBgSprite.gameObject.SetActive(false);
					}

					float gaugeValue = num;

					// Front fill is the fractional part of num, except that exactly 1 stays full
					// instead of wrapping to 0.
					if (gaugeValue != 1f)
					{
						gaugeValue %= 1f;
					}

					LifeGaugeSprite.color	= barColor;
					LifeGaugeBgSprite.color	= barBgColor;

					if (lifeDiffGauge != null)
					{
						// The trail is only raised here, when total life went up or the trail sits
						// below the front bar; lowering is left to Update.
						if ( (beforeTotalGaugeValue) < num ||
						     lifeDiffGauge.amount < gaugeValue )
						{
							lifeDiffGauge.amount = gaugeValue;
							beforeTotalGaugeValue = num;
						}
					}

					// When the bar count drops, the trail is set full so its drain on the new bar
					// starts from the top.
					if ( lifeDiffGauge != null && num != 0f &&
						beforeBarCount > System.Math.Ceiling((double)num) )
					{
						lifeDiffGauge.amount = 1.0f;
					}
					
					beforeBarCount = (int)System.Math.Ceiling((double)num);

					if (lifeGauge != null)
					{
						lifeGauge.amount	= gaugeValue;
					}
				}
				else
				{
					// Single-bar mode prints LifeValue / MaxLife, so set both before this setter
					// for the label to match.
					value = Mathf.Clamp01 (value);

					HpRemain.text = LifeValue  + " / " + MaxLife;
					LifeGaugeBgSprite.gameObject.SetActive(false);

					if (lifeDiffGauge != null)
					{
						if (lifeDiffGauge.amount < value)
						{
							lifeDiffGauge.amount = value;
						}
					}
					
					if (lifeGauge != null)
					{
						lifeGauge.amount = value;
					}
				}
			}
		}
		
		/// <summary>
		/// Sets lifeGauge directly without touching the trail or the labels.
		/// </summary>
		public float StartLife
		{
			set
			{
				value = Mathf.Clamp01 (value);

				if (lifeGauge != null)
				{
					lifeGauge.amount = value;
				}
			}
		}

		public float Stun
		{
			set
			{
				if (stunGauge != null)
				{
					stunGauge.amount = Mathf.Clamp01 (value);
				}
			}
		}

		public GameObject goStunGauge
		{
			get
			{
				if (stunGauge != null)
				{
					return stunGauge.gameObject;
				}
				return null;
			}
		}

		/// <summary>
		/// statusRoot must be assigned. The prefab is loaded once here, and AddPassiveIcon does
		/// nothing if it is missing.
		/// </summary>
		void Awake()
		{
			statusRootCache = statusRoot.transform;
			passiveIconPrefab = BattleResources.GetPrefab(BattleResources.UIModelPath("PassiveAbilityIcon"));
		}
		
		/// <summary>
		/// Takes a proportional step while the gap exceeds deltaDiff, then snaps so the trail ends
		/// exactly on lifeGauge.
		/// </summary>
		void Update()
		{
			if(lifeGauge != null && lifeDiffGauge != null){
				
				var del = lifeDiffGauge.amount - lifeGauge.amount;
				
				if(del > 0){

					if(del > deltaDiff){
						lifeDiffGauge.amount -= multiDiff * del;
					}else{
						lifeDiffGauge.amount -= del;
					}
				}
			}
		}
		
		public void ShakeLifeGauge()
		{	
			if(lifeAnim != null){
				lifeAnim.Rewind();
				lifeAnim.Play();
			}
		}
		
		/// <summary>
		/// Values other than the five listed attributes leave the current sprite unchanged.
		/// </summary>
		public void SetAttrIcon(int attr)
		{
			if(attrIcon == null){
				return;
			}

			switch ((Rpg.Battle.Data.MonsterData.Attribute)attr)
			{
			case Rpg.Battle.Data.MonsterData.Attribute.Fire:
				attrIcon.spriteName = "spr_attribute_fire";
				break;

			case Rpg.Battle.Data.MonsterData.Attribute.Water:
				attrIcon.spriteName = "spr_attribute_water";
				break;

			case Rpg.Battle.Data.MonsterData.Attribute.Wood:
				attrIcon.spriteName = "spr_attribute_wood";
				break;

			case Rpg.Battle.Data.MonsterData.Attribute.Light:
				attrIcon.spriteName = "spr_attribute_light";
				break;

			case Rpg.Battle.Data.MonsterData.Attribute.Dark:
				attrIcon.spriteName = "spr_attribute_dark";
				break;
			}
		}
		
		/// <summary>
		/// upDown true picks the up sprite and false the down sprite. Sprite numbers do not follow
		/// enum order; StunTolerance uses 03.
		/// </summary>
		public void AddStatusIcon(Status status, bool upDown)
		{
			switch (status)
			{
			case Status.Power:
				AddStatusIcon(upDown ? "spr_up_01" : "spr_down_01");
				break;
				
			case Status.Speed:
				AddStatusIcon(upDown ? "spr_up_02" : "spr_down_02");
				break;
				
			case Status.StunTolerance:
				AddStatusIcon(upDown ? "spr_up_03" : "spr_down_03");
				break;
				
			case Status.Defence:
				AddStatusIcon(upDown ? "spr_up_04" : "spr_down_04");
				break;
				
			case Status.Critical:
				AddStatusIcon(upDown ? "spr_up_05" : "spr_down_05");
				break;
				
			case Status.PoisonTolerance:
				AddStatusIcon(upDown ? "spr_up_06" : "spr_down_06");
				break;
				
			case Status.BlindTolerance:
				AddStatusIcon(upDown ? "spr_up_07" : "spr_down_07");
				break;
				
			case Status.WeakTolerance:
				AddStatusIcon(upDown ? "spr_up_08" : "spr_down_08");
				break;
				
			case Status.AngryTolerance:
				AddStatusIcon(upDown ? "spr_up_09" : "spr_down_09");
				break;
				
			case Status.ShrinkTolerance:
				AddStatusIcon(upDown ? "spr_up_10" : "spr_down_10");
				break;
				
			case Status.StruggleTolerance:
				AddStatusIcon(upDown ? "spr_up_11" : "spr_down_11");
				break;
			
			case Status.SleepTolerance:
				AddStatusIcon(upDown ? "spr_up_13" : "spr_down_13");
				break;
			
			case Status.FlamesTolerance:
				AddStatusIcon(upDown ? "spr_up_14" : "spr_down_14");
				break;
			
			case Status.FreezeTolerance:
				AddStatusIcon(upDown ? "spr_up_15" : "spr_down_15");
				break;
			
			case Status.BindTolerance:
				AddStatusIcon(upDown ? "spr_up_16" : "spr_down_16");
				break;	
      
			case Status.ShockTolerance:
				AddStatusIcon(upDown ? "spr_up_17" : "spr_down_17");
				break;	
			}
		}

		public void AddPassiveIcon( string name, string label )
		{
			if ( passiveIconPrefab != null )
			{
				GameObject iconInstance = Object.Instantiate( passiveIconPrefab ) as GameObject;
				if ( iconInstance != null )
				{
					PassiveAbilityIconView iconView = iconInstance.GetComponent<PassiveAbilityIconView>();
					if ( iconView != null )
					{
						Transform iconTransform = iconInstance.transform;
						iconTransform.SetParent(statusRootCache);
						iconTransform.localPosition = Vector3.zero;
						iconTransform.localRotation = Quaternion.identity;
						iconTransform.localScale = Vector3.one;
						// Places the icon right after the existing passive icons and ahead of
						// other grid children, keeping passive icons grouped in creation order.
						iconTransform.SetSiblingIndex(passiveIconList.Count);

						iconView.IconName = name;
						iconView.Label = label;

						passiveIconList.Add(iconView);
					}
					else
					{
						Destroy( iconInstance );
					}
				}
			}
		}
		
		public void CrearPassiveIcon(int affectId)
		{
			// The name is spr_psv_ plus a three-digit zero-padded id, so 7 matches spr_psv_007,
			// and every matching icon is removed. The grid is not repositioned here.
			var bossId  = string.Format("spr_psv_{0:D3}",affectId);
			var crear = passiveIconList.Where((a) => { return a.IconName == bossId;}).ToList();
			var keep  = passiveIconList.Where((a) => { return a.IconName != bossId;}).ToList();
			foreach(var a in crear)
			{
				a.transform.parent = null;
				Destroy(a.gameObject);
			}
			passiveIconList = keep;
		}

		public void BeginInitializeStatusIcons()
		{
			foreach (PassiveAbilityIconView iconView in passiveIconList)
			{
				// Detached first because Destroy takes effect at the end of the frame, and until
				// then the grid would still count the child.
				iconView.transform.parent = null;
				Destroy( iconView.gameObject );
			}
			passiveIconList.Clear();
		}

		public void EndInitializeStatusIcons()
		{
			statusRoot.Reposition();
		}

		/// <summary>
		/// Fills the next pool slot, writing only if it is hidden or shows another name; calls
		/// beyond the pool size are ignored.
		/// </summary>
		public void AddStatusIcon( string iconName )
		{
			if ( statusIconCount < statusIcons.Length )
			{
				UISprite statusIcon = statusIcons[ statusIconCount ];
				if ( !statusIcon.enabled || !statusIcon.spriteName.Equals( iconName ) )
				{
					statusIcon.enabled = true;
					statusIcon.spriteName = iconName;
				}
				statusIconCount++;
			}
		}

		public void ClearStatusIcons()
		{
			foreach ( UISprite statusIcon in statusIcons )
			{
				statusIcon.enabled = false;
			}
			statusIconCount = 0;
		}

		public void BeginUpdateStatusIcons()
		{
			statusIconCount = 0;
		}

		/// <summary>
		/// Hides every slot not refilled since BeginUpdateStatusIcons, so icons from the previous
		/// pass disappear.
		/// </summary>
		public void EndUpdateStatusIcons()
		{
			for ( int i = statusIconCount; i < statusIcons.Length; i++ )
			{
				UISprite statusIcon = statusIcons[ i ];
				if ( statusIcon.enabled )
				{
					statusIcon.enabled = false;
				}
			}
		}

		private string GetColorFromEnum(HpColor hpColorEnum)
		{
			string color = "000000";

			switch (hpColorEnum)
			{
				case HpColor.orange:
					color = "#FEAF00";
					break;
				
				case HpColor.purple:
					color = "#6251FF";
					break;
				
				case HpColor.pink:
					color = "#C052FF";
					break;
				
				case HpColor.skyBlue:
					color = "#00D3EC";
					break;
				
				case HpColor.green:
					color = "#00A531";
					break;
				
				case HpColor.yellowGreen:
					color = "#9BFF33";
					break;
				
				// MAX and any unlisted value fall back to the last-bar colour used in Life.
				default:
					color = "#FFEE4A";
					break;
			}
			
			return color;
		}
	}
}
