/*
 * Shows one gacha lineup entry: it fills stat, gear burst, ability, name and rarity widgets from
 * the gear's base data, and spins two 3D previews of the gear that take turns on a timer. Setup
 * and SetupWithButton share setupCore_, which also adds two SimUIHunterModel components to
 * _gearRoot and limits _gearCamera to the first model's layer mask. Start seeds the angle,
 * direction and timer. Update then turns _gearRoot every frame and, once each _autoChangeModel
 * seconds, swaps which preview is displayed.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimUIGachaLineup :MonoBehaviour {
	[SerializeField]
	private Transform _gearRoot;
	[SerializeField]
	private Camera _gearCamera;
	[SerializeField]
	private UILabel _labelPowerTitle;
	[SerializeField]
	private UILabel _labelPower;
	[SerializeField]
	private UILabel _labelGearBurst;
	[SerializeField]
	private UILabel _labelGearBurstDetail;
	[SerializeField]
	private UILabel _labelAbility;
	[SerializeField]
	private UILabel _labelAbilityDetail;
	[SerializeField]
	private UILabel _labelName;
	[SerializeField]
	private UILabel _labelRarity;
	[SerializeField]
	private UISprite _sprFlame;
	[SerializeField]
	private UISprite _sprPlate;
	[SerializeField]
	private SimUICell _cell;
	[SerializeField]
	private SimUIButton _buttonMedalExchange;
	[SerializeField]
	private UILabel _labelMedalExchange;
	[SerializeField]
	private float _cellHeight;
	[SerializeField]
	private float _cellHeightWithButton;
	/// <summary>
	/// Seconds between preview swaps in Update.
	/// </summary>
	[SerializeField]
	private float _autoChangeModel = 10;
	/// <summary>
	/// Degrees per second that _gearRoot turns, before the sign in rotateDirection_ is applied.
	/// </summary>
	[SerializeField]
	private float _autoRotateSpeed = 15;
	
	private SimJsonGearBaseData	gearBaseData_;
	/// <summary>
	/// Current Y angle of _gearRoot, accumulated each frame in Update.
	/// </summary>
	private float degree_;
	private float rotateDirection_;
	/// <summary>
	/// Seconds gathered toward the next preview swap.
	/// </summary>
	private float changeModel_;
	/// <summary>
	/// True while the second preview (set up with 2) is shown; it starts false, so the first
	/// preview shows first.
	/// </summary>
	bool activeModelFemale_;
	private SimUIHunterModel _gearModel;
	private SimUIHunterModel _gearModel2;
	
	//--------------------
	//  Public Methods
	//--------------------
	public SimUIButton button
	{
		get
		{
			return _buttonMedalExchange;
		}
	}
	
	//--------------------
	//  Private Methods
	//--------------------
	void Start()
	{
		// Starts at 90 degrees, turning in the positive direction, with the swap timer empty.
		degree_ = 90;
		rotateDirection_ = 1;
		changeModel_ = 0;
	}
	
	public void Setup(SimJsonGearData gearData, int index)
	{
		setupCore_(gearData, index);
		
		// Without the exchange button the cell takes the shorter configured height.
		_cell.height = _cellHeight;
		_buttonMedalExchange.isDisplay = false;
	}
	
	public void SetupWithButton(SimJsonGearData gearData, int index, int price)
	{
		setupCore_(gearData, index);
		
		_cell.height = _cellHeightWithButton;
		_buttonMedalExchange.isDisplay = true;
		
		// The price goes through SimItemUtil.GetItemNum with a fixed item id, and the result fills
		// the text template's argument.
		_labelMedalExchange.text =
			SysTextData.GetText("gacha_trade_huntermedal", SimItemUtil.GetItemNum(10000003, price));
	}
	
	private void setupCore_(SimJsonGearData gearData, int index)
	{
		gearBaseData_ = SimBaseDataUtil.GetBaseData(gearData);
		// If no base data is found, returns before touching any label or model.
		if (!SysDebug.VerifyNotNull(gearBaseData_)) {
			return;
		}
		
		// Weapons show max power and other gear shows max HP, both with a " pt" suffix.
		if (SimHunterUtil.IsWeapon(gearData.id)) {
			_labelPowerTitle.text = SysTextData.GetText("gacha_lineup_power_max");
			_labelPower.text = gearData.power.ToString() + " pt";
		}
		else {
			_labelPowerTitle.text = SysTextData.GetText("gacha_lineup_hp_max");
			_labelPower.text = gearData.hp.ToString() + " pt";
		}
		_labelGearBurst.text = gearBaseData_.gearBurstName;
		_labelGearBurstDetail.text = SimBaseDataUtil.GetGearBurstBaseData(gearBaseData_).detail;
		_labelName.text = gearBaseData_.name;
		// The ability shown is the last entry of awake, so awake must not be empty.
		_labelAbility.text = gearBaseData_.awake[gearBaseData_.awake.Length - 1].abilityName;
		_labelAbilityDetail.text = gearBaseData_.awake[gearBaseData_.awake.Length - 1].abilityDetail;
		_labelRarity.text = gearBaseData_.rarity.ToString();
		// Only the sprite names use the clamped value, while the text above shows the raw rarity;
		// e.g. rarity 7 gives "..._05" sprites.
		int rarity = Mathf.Clamp(gearBaseData_.rarity, 1, 5);
		_sprFlame.spriteName = "spr_gacha_weapon_list_flame_0{0}".FormatString(rarity);
		_sprPlate.spriteName = "spr_gacha_arm_plate_0{0}".FormatString(rarity);
		
		// Both previews sit on the same GameObject and differ only in the third setup argument (1
		// or 2). Both get the culling layer derived from index, so each entry renders on its own
		// layer.
		_gearModel = _gearRoot.gameObject.AddComponent<SimUIHunterModel>();
		_gearModel2 = _gearRoot.gameObject.AddComponent<SimUIHunterModel>();
		
		_gearModel.SetupGearDetail(gearData.id, 1110000000, 1, -1, SimHunterUtil.GetCullingLayerName(index), false);
		_gearModel2.SetupGearDetail(gearData.id, 1110000000, 2, -1, SimHunterUtil.GetCullingLayerName(index), false);
		// The second preview starts hidden, to match activeModelFemale_ being false.
		_gearModel2.isDisplay = false;
		
		
		// The camera renders only the first model's layer mask, which covers both previews because
		// they share one layer name.
		_gearCamera.cullingMask = _gearModel.layerMask;
	}
	
	void Update()
	{
		// e.g. speed 15 and a 0.02 s frame add 0.3 degrees per frame.
		degree_ += _autoRotateSpeed * Time.deltaTime * rotateDirection_;
		_gearRoot.SetLocalEulerAngleY(degree_);
		_gearRoot.gameObject.SetActive(true);
		
		changeModel_ += Time.deltaTime;
		
		if (changeModel_ > _autoChangeModel) {
			// Subtracting instead of zeroing keeps the overshoot; e.g. an interval of 10 and a
			// total of 10.03 leave 0.03.
			changeModel_ -= _autoChangeModel;
			activeModelFemale_ = !activeModelFemale_;
			
			_gearModel.isDisplay = !activeModelFemale_;
			_gearModel2.isDisplay = activeModelFemale_;
		}
	}
}
}
