/*
 * Shows a gear's or a hunter's stats in a detail panel and, while active, cycles the stat labels
 * through bonus breakdowns. Setup stores either hunterData_ or gearData_ and writes base values
 * through label setters that ignore unassigned labels. Update counts down CountTime seconds, then
 * moves plusType_ from Normal through Ability, Orb and Moncore, skipping a stage whose bonus sum
 * is zero. ShowLabel then redraws the labels as "+n" in that stage's color. ShowLabel and
 * IsPlusSkip check hunterData_ before gearData_, and ColorInit restarts the cycle at Normal.
 */
using UnityEngine;

namespace Simulation{
	public class SimUIDetailParameter : MonoBehaviour {
		private SimJsonHunterData hunterData_ = null;
		private SimJsonGearData gearData_ = null;
		
		// Label群
		[SerializeField]private UILabel _labelLevel = null;
		[SerializeField]private UILabel _labelTotalPower = null;
		[SerializeField]private UILabel _labelAttackType = null;
		[SerializeField]private UILabel _labelCost = null;
		[SerializeField]private UILabel _labelTotalCost = null;
		[SerializeField]private UILabel _labelHp = null;
		[SerializeField]private UILabel _labelPower = null;
		[SerializeField]private UILabel _labelCritical = null;
		[SerializeField]private UILabel _labelExceedLimit = null;
		[SerializeField]private UILabel _labelAbilityName = null;
		[SerializeField]private UILabel _labelAbilityEffect = null;
		[SerializeField]private UILabel _labelGearName = null;
		[SerializeField]private UILabel _labelGearEffect = null;


		// 各UI
		[SerializeField]private SimUIDetailAttributeLabel _attribute = null;
		[SerializeField]private SimUIPotentialPlate _potentialPlate = null;
		
		// Detail系オブジェクトをまとめた物
		[SerializeField]private GameObject _goDetail = null;

		/// <summary>
		/// Seconds left before the next stage change; updateLabel_ subtracts the frame time and
		/// refills it from CountTime.
		/// </summary>
		private float counter_ = 2.0f;
		private float CountTime = 2.0f;
		/// <summary>
		/// The stage that ShowLabel draws; only updateLabel_ advances it, and ColorInit resets it
		/// to Normal.
		/// </summary>
		private PlusType plusType_;

		// 装備詳細.Plusの色
		public readonly Color ColorPlus = new Color(20.0f/255.0f, 255.0f/255.0f, 0.0f/255.0f);
		// 装備詳細.オーブ上昇分の色
		public readonly Color ColorOrb = new Color(120.0f/255.0f, 255.0f/255.0f, 0.0f/255.0f);
		// 装備詳細.マイナス分の色
		public readonly Color ColorMinus = new Color(255.0f/255.0f, 0.0f/255.0f, 0.0f/255.0f);
		// 装備詳細.プラマイ0の色
		public readonly Color ColorZero = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
		// モンコア.Plusの色
		public readonly Color ColorMoncore = new Color(0.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);

		#region プロパティ
		/// <summary>
		/// 武器/防具 Level表示用設定系
		/// </summary>
		public int level{
			// Write-only; like the other setters below, it skips the write when its label is not
			// assigned, so a prefab may leave any label empty.
			set{
				if(_labelLevel != null){
					_labelLevel.text = value.ToString();
				}
			}
		}

		/// <summary>
		/// 武器/防具 TotalPower表示用設定系
		/// </summary>
		public int totalPower{
			set{
				if(_labelTotalPower != null){
					_labelTotalPower.text = value.ToString();
				}
			}
		}

		/// <summary>
		/// 武器/防具 Cost表示用設定系
		/// </summary>
		public int cost{
			set{
				if(_labelCost != null){
					_labelCost.text = value.ToString();
				}
			}
		}

		/// <summary>
		/// 武器/防具 Hp or Gauge表示用設定系
		/// </summary>
		public int hp{
			set{
				if(_labelHp != null){
					_labelHp.text = value.ToString();
				}
			}
		}

		/// <summary>
		/// 武器/防具 Power表示用設定系
		/// </summary>
		public int power{
			set{
				if(_labelPower != null){
					_labelPower.text = value.ToString();
				}
			}
		}

		/// <summary>
		/// 武器/防具 Critical表示用設定系
		/// </summary>
		public int critical{
			set{
				if(_labelCritical != null){
					_labelCritical.text = value.ToString();
				}
			}
		}

		/// <summary>
		/// AttackType(剣の種類など)表示用プロパティ
		/// </summary>
		public string attackType{
			set{
				if(_labelAttackType != null){
					// When the label is assigned, calling ToString on a null value throws here,
					// while the text setters below pass null straight to the label.
					_labelAttackType.text = value.ToString();
				}
			}
		}

		/// <summary>
		/// 武器/防具 付与された覚醒効果 表示用設定系
		/// </summary>
		public string abilityText{
			set{
				if(_labelAbilityName != null){
					_labelAbilityName.text = value;
				}
			}
		}

		/// <summary>
		/// 武器/防具 付与された覚醒効果の内訳 表示用設定系
		/// </summary>
		public string abilityDetail{
			set{
				if(_labelAbilityEffect != null){
					_labelAbilityEffect.text = value;
				}
			}
		}

		/// <summary>
		/// 武器/防具 ギア奥義 表示用設定系
		/// </summary>
		public string gearText{
			set{
				if(_labelGearName != null){
					_labelGearName.text = value;
				}
			}
		}

		/// <summary>
		/// 武器/防具 付与されたギア奥義 表示用設定系
		/// </summary>
		public string gearDetail{
			set{
				if(_labelGearEffect != null){
					_labelGearEffect.text = value;
				}
			}
		}


		public  SimUIDetailAttributeLabel attribute{
			get{ 
				return _attribute;
			}
		}

		public SimUIPotentialPlate potentialPlate{
			get{
				return _potentialPlate;
			}
		}

		#endregion

		/// <summary>
		/// 武器/防具 超過値(武器突破値)と強化上限表示用設定系
		/// </summary>
		public void SetExceedLimit(int limit,int max){
			if(_labelExceedLimit != null){
				// Joins both numbers with a slash; for example, limit 3 and max 5 display as 3/5.
				_labelExceedLimit.text = limit.ToString() + "/" + max.ToString();
			}
		}

		/// <summary>
		/// 武器/防具 コスト数表記用 設定系
		/// </summary>
		public void SetTotalCost(int cost,int max){
			if(_labelTotalCost != null){
				// Same format as the exceed label; for example, cost 12 and max 30 display as
				// 12/30.
				_labelTotalCost.text = cost.ToString() + "/" +max.ToString();
			}
		}

		/// <summary>
		/// 武器/防具 装備データ表示用(ハンター全体)
		/// </summary>
		public void Setup(SimJsonPlayerData playerData){
			// Forwards the player's hunter and costMax to the hunter overload.
			Setup (playerData.hunter, playerData.costMax);

		}

		/// <summary>
		/// 武器/防具 装備データ表示用
		/// </summary>
		public void Setup(SimJsonHunterData hunterData,int costMax = -1){
			// Keeps hunterData_ for the timed cycle and writes the base stat values; level, cost
			// and attack type are left untouched. The potential plate is filled but hidden, so the
			// detail group shows first, which is the state SwitchDisplyParameter toggles from.
			hunterData_ = hunterData;

			totalPower = hunterData.totalPower;
			hp = hunterData.hp;
			power = hunterData.power;
			critical = hunterData.critical;

			if(_goDetail != null){
				_goDetail.SetActive(true);
			}
			if(_potentialPlate != null){
				_potentialPlate.gameObject.SetActive(false);
				_potentialPlate.Setup(hunterData);
			}

			if(attribute != null){
				attribute.Setup(hunterData);
			}

		}

		/// <summary>
		/// 武器/防具 武器防具単体表示用
		/// </summary>
		public void Setup(SimJsonGearData gearData){

			// Returning on missing base data leaves gearData_ and every label as they were.
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData (gearData);

			// baseDataが取れないとバグのもとになるので処理を終わる
			if(baseData == null){
				return;
			}


			// gearData_ is stored but hunterData_ is not cleared, and ShowLabel uses hunterData_
			// whenever it is set.
			gearData_ = gearData;

			level = gearData.level;


			power = gearData.power;
			critical = gearData.critical;

			attackType = baseData.attackType;
			hp = gearData.hp;

			SetExceedLimit (gearData.exceedLimit, baseData.exceedLimitMax);

			// 武器/防具ともに表示される
			//付与された覚醒効果 表示用設定系
			if(baseData.awake.Length > 0){
				// The ability row is taken at index awakeCount of the base awake table; an empty
				// table shows empty ability texts instead.
				abilityText = baseData.awake [gearData_.awakeCount].abilityName;
				abilityDetail = baseData.awake [gearData_.awakeCount].abilityDetail;
			}
			else {
				abilityText = string.Empty;
				abilityDetail = string.Empty;
			}
			//ギア奥義表示用設定系
			gearText = baseData.gearBurstName;	
			// The gear burst detail comes from a second lookup on the base data, not from the gear
			// itself.
			gearDetail = SimBaseDataUtil.GetGearBurstBaseData (baseData).detail;

			if(_goDetail != null){
				_goDetail.SetActive(true);
			}
			if(_potentialPlate != null){
				_potentialPlate.gameObject.SetActive(false);
				_potentialPlate.Setup(baseData);
			}

			if(attribute != null){
				attribute.Setup(gearData);
			}
		}

		public void ColorInit(){
			// Restarts the cycle at Normal with a full CountTime before the next change and
			// restores the default label colors; labels keep their current text.
			counter_ = CountTime;
			plusType_ = PlusType.Normal;
			ColorReset ();
		}

		public void SwitchDisplyParameter(){
			// Shows one of the two views at a time: the detail group and the potential plate
			// always end with opposite active states. Both fields must be assigned.
			var isActive = !_goDetail.activeSelf;
			_goDetail.SetActive (isActive);
			_potentialPlate.gameObject.SetActive (!isActive);

		}

		private void Update() {
			updateLabel_();
		}

		private void updateLabel_(){
			// Subtracting the frame time and adding CountTime back keeps the overshoot, so stage
			// changes stay on a steady rhythm even with uneven frames. Example: counter_ 0.1 with
			// a 0.15 frame becomes -0.05, then 1.95.
			counter_ -= Time.deltaTime;
			if( counter_ < 0 ){
				counter_ += CountTime;

				// Only the stage right after the current one is tested for skipping, so one tick
				// moves at most two steps: from Normal with a zero Ability sum it lands on Orb
				// even if Orb also sums to zero. IsPlusSkip has no gear case for Moncore, so a
				// gear view goes from Orb back to Normal.
				if(plusType_ == PlusType.Normal){
					plusType_ = PlusType.Ability;
					if(IsPlusSkip(PlusType.Ability)){
						plusType_ = PlusType.Orb;
					}
				}else if(plusType_ == PlusType.Ability){
					plusType_ = PlusType.Orb;
					if(IsPlusSkip(PlusType.Orb)){
						plusType_ = PlusType.Moncore;
					}
				}else if(plusType_ == PlusType.Orb){
					plusType_ = PlusType.Moncore;
					if(IsPlusSkip(PlusType.Moncore)){
						plusType_ = PlusType.Normal;
					}

				}else if(plusType_ == PlusType.Moncore){
					plusType_ = PlusType.Normal;
				}
				// Labels are redrawn only on a stage change, not every frame.
				ShowLabel ();

			}			

		}

		private void ShowLabel(){
			if(hunterData_ != null){
				if(plusType_ == PlusType.Normal){
					ColorReset ();

					// Base values are restored only in Normal and in the Orb and Moncore
					// stages. A label whose bonus is 0 keeps showing its base value.
					totalPower = hunterData_.totalPower;

					hp = hunterData_.hp;

					power = hunterData_.power;

					critical = hunterData_.critical;
					attribute.Setup(hunterData_);

				}else if(plusType_ == PlusType.Ability){

					// The Ability stage neither resets colors nor rewrites base values, so a label
					// with no ability bonus keeps the text and color left by the Normal stage,
					// which always comes just before.
					if(hunterData_.hpPlus > 0 && _labelHp != null){
						_labelHp.text = "+" + hunterData_.hpPlus;
						_labelHp.color = ColorPlus;
					}
					if(hunterData_.powerPlus > 0 && _labelPower != null){
						_labelPower.text = "+" + hunterData_.powerPlus;
						_labelPower.color = ColorPlus;
					}
					if(hunterData_.criticalPlus > 0 && _labelCritical != null){
						_labelCritical.text = "+" + hunterData_.criticalPlus;
						_labelCritical.color = ColorPlus;
					}
					attribute.SetupPlus(hunterData_);

				}else if(plusType_ == PlusType.Orb){

					ColorReset ();
					
					hp = hunterData_.hp;
					power = hunterData_.power;
					critical = hunterData_.critical;
					// Base values are written first, then a label is overwritten with "+n" in
					// ColorOrb only when its orb bonus is above 0.
					if(hunterData_.hpPlusOrb > 0 && _labelHp != null){
						_labelHp.text = "+" + hunterData_.hpPlusOrb;
						_labelHp.color = ColorOrb;
					}
					if(hunterData_.powerPlusOrb > 0 && _labelPower != null){
						_labelPower.text = "+" + hunterData_.powerPlusOrb;
						_labelPower.color = ColorOrb;
					}
					if(hunterData_.criticalPlusOrb > 0 && _labelCritical != null){
						_labelCritical.text = "+" + hunterData_.criticalPlusOrb;
						_labelCritical.color = ColorOrb;
					}
					attribute.SetupPlusOrb(hunterData_);

				}else if(plusType_ == PlusType.Moncore){

					ColorReset ();
								
					hp = hunterData_.hp;
					power = hunterData_.power;
					critical = hunterData_.critical;
					if(hunterData_.hpPlusMoncore > 0 && _labelHp != null){
						_labelHp.text = "+" + hunterData_.hpPlusMoncore;
						_labelHp.color = ColorMoncore;
					}
					if(hunterData_.powerPlusMoncore > 0 && _labelPower != null){
						_labelPower.text = "+" + hunterData_.powerPlusMoncore;
						_labelPower.color = ColorMoncore;
					}
					if(hunterData_.criticalPlusMoncore > 0 && _labelCritical != null){
						_labelCritical.text = "+" + hunterData_.criticalPlusMoncore;
						_labelCritical.color = ColorMoncore;
					}
					attribute.SetupPlusMoncore(hunterData_);
				}
			}else if(gearData_ != null){
				// totalPower is not redrawn for gear, matching gear Setup, which never writes it.
				if(plusType_ == PlusType.Normal){
					ColorReset ();

					power = gearData_.power;
					critical = gearData_.critical;
					hp = gearData_.hp;
					if(attribute != null){
						attribute.Setup(gearData_);
					}
				}else if(plusType_ == PlusType.Ability){

					// Bonuses show as "+" followed by the number; for example, powerPlus 15 gives
					// +15 in ColorPlus.
					if(gearData_.powerPlus > 0 && _labelPower != null){
						_labelPower.text = "+" + gearData_.powerPlus;
						_labelPower.color = ColorPlus;
					}
					if(gearData_.criticalPlus > 0 && _labelCritical != null){
						_labelCritical.text = "+" + gearData_.criticalPlus;
						_labelCritical.color = ColorPlus;
					}
					if(gearData_.hpPlus > 0 && _labelHp != null){
						_labelHp.text = "+" + gearData_.hpPlus;
						_labelHp.color = ColorPlus;
					}

					if(attribute != null){
						attribute.SetupPlus(gearData_);
					}

				}else if(plusType_ == PlusType.Orb){

					// Like the hunter Orb stage, labels are reset to base values first, so a
					// label with no orb bonus shows its base value.
					ColorReset ();

					power = gearData_.power;
					critical = gearData_.critical;
					hp = gearData_.hp;
					if(gearData_.powerPlusOrb > 0 && _labelPower != null){
						_labelPower.text = "+" + gearData_.powerPlusOrb;
						_labelPower.color = ColorOrb;
					}
					if(gearData_.criticalPlusOrb > 0 && _labelCritical != null){
						_labelCritical.text = "+" + gearData_.criticalPlusOrb;
						_labelCritical.color = ColorOrb;
					}
					if(gearData_.hpPlusOrb > 0 && _labelHp != null){
						_labelHp.text = "+" + gearData_.hpPlusOrb;
						_labelHp.color = ColorOrb;
					}

					if(attribute != null){
						attribute.SetupPlusOrb(gearData_);
					}
				}

			}
		}

		private void ColorReset(){
			// Sets the four stat labels back to ColorZero but leaves their text, so callers
			// rewrite the values afterwards.
			if(_labelTotalPower != null){
				_labelTotalPower.color = ColorZero;
			}
			if(_labelHp != null){
				_labelHp.color = ColorZero;
			}
			if(_labelPower != null){
				_labelPower.color = ColorZero;
			}
			if(_labelCritical != null){
				_labelCritical.color = ColorZero;
			}
		}

		private bool IsPlusSkip(PlusType type = PlusType.Ability){
			// Adds up every bonus of the given type: the three stats plus the five elements, taken
			// for both attack and defence on a hunter. A total of 0 reports a skip. For Moncore
			// only hunter data is summed, so gear data yields 0 and true. Example: a gear with
			// powerPlusOrb 10 and all other orb bonuses 0 gives 10 and false.
			int sum = 0;
			if(type == PlusType.Ability){
				if(hunterData_ != null){
					sum = hunterData_.hpPlus + hunterData_.powerPlus + hunterData_.criticalPlus + 
						hunterData_.attackFirePlus + hunterData_.attackWaterPlus + hunterData_.attackWoodPlus + hunterData_.attackLightPlus + hunterData_.attackDarkPlus + 
						hunterData_.defenceFirePlus + hunterData_.defenceWaterPlus + hunterData_.defenceWoodPlus + hunterData_.defenceLightPlus + hunterData_.defenceDarkPlus;
				}else if(gearData_  != null){
					sum = gearData_.hpPlus + gearData_.powerPlus + gearData_.criticalPlus + gearData_.firePlus + gearData_.waterPlus + 
						gearData_.woodPlus + gearData_.lightPlus + gearData_.darkPlus;
				}
				
			}else if(type == PlusType.Orb){
				if(hunterData_ != null){
					sum = hunterData_.hpPlusOrb + hunterData_.powerPlusOrb + hunterData_.criticalPlusOrb + 
						hunterData_.attackFirePlusOrb + hunterData_.attackWaterPlusOrb + hunterData_.attackWoodPlusOrb + hunterData_.attackLightPlusOrb + hunterData_.attackDarkPlusOrb + 
						hunterData_.defenceFirePlusOrb + hunterData_.defenceWaterPlusOrb + hunterData_.defenceWoodPlusOrb + hunterData_.defenceLightPlusOrb + hunterData_.defenceDarkPlusOrb;
				}else if(gearData_  != null){
					sum = gearData_.hpPlusOrb + gearData_.powerPlusOrb + gearData_.criticalPlusOrb + gearData_.firePlusOrb + gearData_.waterPlusOrb + 
						gearData_.woodPlusOrb + gearData_.lightPlusOrb + gearData_.darkPlusOrb;
				}
				
			}else if(type == PlusType.Moncore){
				if(hunterData_ != null){
					sum = hunterData_.hpPlusMoncore + hunterData_.powerPlusMoncore + hunterData_.criticalPlusMoncore + 
						hunterData_.attackFirePlusMoncore + hunterData_.attackWaterPlusMoncore + hunterData_.attackWoodPlusMoncore + hunterData_.attackLightPlusMoncore + hunterData_.attackDarkPlusMoncore + 
						hunterData_.defenceFirePlusMoncore + hunterData_.defenceWaterPlusMoncore + hunterData_.defenceWoodPlusMoncore + hunterData_.defenceLightPlusMoncore + hunterData_.defenceDarkPlusMoncore;
				}
				
			}
			if(sum == 0){
				return true;
			}
			return false;
		}
	}
}
