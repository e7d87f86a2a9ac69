/*
 * Presents a normal gacha's draw buttons, prices and free-draw banner. Setup stores the lineup and
 * gacha data and writes fixed price and count labels. updateCore_ then picks one of three paid
 * layouts (single only, single plus multi, or the three-button "ByThree" set) or the free-draw
 * buttons, from the free flag and how many draws the held item count affords. The public button
 * getters resolve through isMulti_ and isMulti2_, so they are meaningful only after Setup. Update
 * refreshes the free-time countdown every frame from the badge data.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimUIGachaNormal : MonoBehaviour {
	[SerializeField]
	private SimUIButton _buttonSingleGacha;
	[SerializeField]
	private SimUIButton _buttonMultiGacha;
	[SerializeField]
	private SimUIButton _buttonSingleGachaOnly;
	[SerializeField]
	private SimUIButton _buttonFreeGacha;
	[SerializeField]
	private SimUIButton _buttonFreeGachaMulti;
	[SerializeField]
	private UILabel[] _labelGachaSingle;
	[SerializeField]
	private UILabel[] _labelGachaSinglePrice;
	[SerializeField]
	private UILabel[] _labelGachaSingleOnlyPrice;
	[SerializeField]
	private UILabel[] _labelFreeGachaPrice;
	[SerializeField]
	private UILabel[] _labelFreeGachaMultiPrice;
	[SerializeField]
	private SimUIButton _buttonLineup;
	[SerializeField]
	private UILabel[] _labelMultiGacha;
	[SerializeField]
	private UILabel[] _labelMultiGachaSingle;
	[SerializeField]
	private UILabel _labelMultiGachaPrice;
	[SerializeField]
	private UILabel[] _labelFreeGacha;
	
	[SerializeField]
	private GameObject _goFreeBanner;
	[SerializeField]
	private SysUILabelSetter _labelNeed;
	[SerializeField]
	private UILabel _labelFp;
	[SerializeField]
	private UILabel _labelFreeTime;
	[SerializeField]
	private UILabel _labelFreeTimeAto;
	[SerializeField]
	private SimUITextureLoader _texBanner;
	[SerializeField]
	private SimUITextureLoader _texBannerFree;

	// ３ガチャ用
	[SerializeField]
	private SimUIButton _buttonSingleGachaByThree;
	[SerializeField]
	private SimUIButton _buttonMultiGachaByThree;
	[SerializeField]
	private SimUIButton _buttonMultiGacha2ByThree;
	[SerializeField]
	private UILabel[] _labelMultiGachaSingleByThree;
	[SerializeField]
	private UILabel[] _labelMultiGachaByThree;
	[SerializeField]
	private UILabel[] _labelMultiGacha2ByThree;
	[SerializeField]
	private UILabel[] _labelGachaSingleByThreePrice;
	[SerializeField]
	private UILabel _labelMultiGachaByThreePrice;
	[SerializeField]
	private UILabel _labelMultiGacha2ByThreePrice;

	private SimJsonGachaLineup gachaLineup_;
	private SimJsonGachaData gachaData_;
	/// <summary>
	/// True when the paired single and multi layout applies (computed in updateCore_).
	/// </summary>
	private bool isMulti_;
	private bool isFree_;

	/// <summary>
	/// True when the three-button layout applies.
	/// </summary>
	private bool isMulti2_;

	//--------------------
	//  Public Methods
	//--------------------
	public SimUIButton buttonSingleGacha
	{
		get
		{
			// The three-button layout wins; otherwise the paired single button is used when multi
			// is allowed, else the single-only button.
			return isMulti2_ ? _buttonSingleGachaByThree : isMulti_ ? _buttonSingleGacha : _buttonSingleGachaOnly;
		}
	}
	
	public SimUIButton buttonMultiGacha
	{
		get
		{
			return isMulti2_ ? _buttonMultiGachaByThree : _buttonMultiGacha;
		}
	}

	public SimUIButton buttonMulti2Gacha
	{
		get
		{
			return _buttonMultiGacha2ByThree;
		}
	}
	
	public SimUIButton buttonLineup
	{
		get
		{
			return _buttonLineup;
		}
	}
	
	public int multiGachaNum
	{
		set
		{
			// Count labels follow the active layout: the ByThree labels when isMulti2_, else the
			// normal multi labels.
			if (isMulti2_) {
				foreach (var item in _labelMultiGachaByThree) {
					item.text = value.ToString();
				}
				return;
			}

			foreach (var item in _labelMultiGacha) {
				item.text = value.ToString();
			}
		}
	}
	public int multiGacha2Num
	{
		set
		{
			foreach (var item in _labelMultiGacha2ByThree) {
				item.text = value.ToString();
			}
		}
	}
	
	public int freeGachaNum
	{
		set
		{
			foreach (var item in _labelFreeGacha) {
				item.text = value.ToString();
			}
		}
	}
	
	public int fp
	{
		set
		{
			_labelFp.text = value.ToString();
		}
	}
	
	public SimUIButton buttonFreeGacha
	{
		get
		{
			return _buttonFreeGacha;
		}
	}
	
	public SimUIButton buttonFreeGachaMulti
	{
		get
		{
			return _buttonFreeGachaMulti;
		}
	}
	
	public bool isFree
	{
		get
		{
			return isFree_;
		}
	}
	
	public SimJsonGachaData gachaData
	{
		get
		{
			return gachaData_;
		}
	}
	
	public void Setup(SimJsonGachaLineup gachaLineup, SimJsonGachaData gachaData)
	{
		gachaLineup_ = gachaLineup;
		gachaData_ = gachaData;
		
		// Fixed texts: free prices "ｘ0", single prices "ｘ200" and single counts "1"; only the
		// multi prices come from the data, in updateCore_.
		foreach (UILabel label in _labelFreeGachaPrice) {
			label.text = "ｘ0";
		}
		foreach (UILabel label in _labelFreeGachaMultiPrice) {
			label.text = "ｘ0";
		}
		foreach (UILabel label in _labelGachaSinglePrice) {
			label.text = "ｘ200";
		}
		foreach (UILabel label in _labelGachaSingleOnlyPrice) {
			label.text = "ｘ200";
		}
		foreach (UILabel label in _labelGachaSingleByThreePrice) {
			label.text = "ｘ200";
		}
		foreach (UILabel label in _labelGachaSingle) {
			label.text = "1";
		}
		foreach (UILabel label in _labelMultiGachaSingle) {
			label.text = "1";
		}
		foreach (UILabel label in _labelMultiGachaSingleByThree) {
			label.text = "1";
		}
		
		updateCore_();
	}

	private void updateCore_()
	{
		var badgeParam = SimParamManager.jsonBadgeData;
		
		// Held count of a fixed item id, shown in the fp label and used as the budget below.
		int fp = SimItemUtil.GetItemNumber(10000004);
		this.fp = fp;
		
		isFree_ = gachaData_.isFree;
		_goFreeBanner.SetActive(isFree_);
		
		int multiCount = gachaData_.multiNum;
		// Caps the multi count by affordable draws; e.g. multiNum 10, singleItemNum 200 and fp
		// 1000 give min(10, 5) = 5. A zero cost skips the cap and so avoids dividing by zero.
		if (gachaData_.singleItemNum > 0) {
			multiCount = System.Math.Min(multiCount, fp / gachaData_.singleItemNum);
		}
		// Multi needs at least two affordable draws, a multi-capable gacha, and a non-free state.
		isMulti_ = multiCount >= 2 && gachaData_.isMulti && !isFree_;

		int multi2Count = gachaData.multiNum2;
		if (gachaData_.singleItemNum > 0) {
			multi2Count = System.Math.Min(multi2Count, fp / gachaData_.singleItemNum);
		}
		// The three-button layout applies when the second batch size affords more draws; e.g.
		// multiNum 5, multiNum2 10, cost 200 and fp 3000 give 10 > 5. With fp 1000 both are 5, so
		// it does not apply.
		isMulti2_ = multi2Count > multiCount;
		
		// At most one paid layout is visible, and the free state shows no paid layout. Free shows
		// the single or multi free button by freeNum, and neither when freeNum is 0.
		_buttonMultiGacha.isDisplay = !isFree_ && !isMulti2_ && isMulti_;
		_buttonSingleGacha.isDisplay = !isFree_ && !isMulti2_ && isMulti_;
		_buttonSingleGachaOnly.isDisplay = !isFree_ && !isMulti2_ && !isMulti_;
		_buttonFreeGacha.isDisplay = isFree_ && gachaData_.freeNum == 1;
		_buttonFreeGachaMulti.isDisplay = isFree_ && gachaData_.freeNum > 1;

		_buttonMultiGacha2ByThree.isDisplay = !isFree_ && isMulti2_;
		_buttonMultiGachaByThree.isDisplay = !isFree_ && isMulti2_;
		_buttonSingleGachaByThree.isDisplay = !isFree_ && isMulti2_;
		
		// Counts are written only for the visible layout; the second multi count is written only
		// when isMulti_ also holds.
		if (isFree_) {
			freeGachaNum = gachaData_.freeNum;
		}
		else if (isMulti_) {
			multiGachaNum = multiCount;
			if (isMulti2_) {
				multiGacha2Num = multi2Count;
			}
		}
		
		_buttonLineup.isDisplay = gachaData.showLineup;
		
		// The need label is optional; its argument is the per-draw cost.
		if (_labelNeed != null) {
			_labelNeed.SetArgs(new string[] { gachaData_.singleItemNum.ToString() });
		}
		_labelMultiGachaPrice.text = "ｘ" + gachaData_.multiItemNum.ToString();
		_labelMultiGachaByThreePrice.text = "ｘ" + gachaData_.multiItemNum.ToString();
		_labelMultiGacha2ByThreePrice.text = "ｘ" + gachaData_.multiItemNum2.ToString();
		
		// The countdown shows only for paid draws; -1 hides it.
		if (!isFree_) {
			setFreeTime_(badgeParam.freeTime);
		}
		else {
			setFreeTime_(-1);
		}
		
		// The banner path uses bannerId padded to four digits; e.g. 12 becomes "0012".
		_texBanner.filename = "Assets/DLC/2DTextures/Gacha_Banners_Normal/spr_gacha_banner_normal_{0:d4}.png".FormatString(gachaData_.bannerId);
		_texBannerFree.filename = "Assets/DLC/2DTextures/Gacha_Banners_Normal/spr_gacha_banner_normal_{0:d4}_free.png".FormatString(gachaData_.bannerId);
	}
	
	private void Update()
	{
		if (!isFree_) {
			var badgeParam = SimParamManager.jsonBadgeData;
			setFreeTime_(badgeParam.freeTime);
		}
		else {
			setFreeTime_(-1);
		}
	}
	
	/// <summary>
	/// Negative input hides both time labels. Otherwise seconds are split into h:m:s; e.g. 3725
	/// gives "01:02:05". Anything over 99 hours shows as 99:59:59.
	/// </summary>
	public void setFreeTime_(int time)
	{
		if (_labelFreeTime == null) {
			return;
		}
		int freeTimeNum = time;
		if (freeTimeNum >= 0) {
			
			int secondNum = freeTimeNum % 60;
			freeTimeNum /= 60;
			int minNum = freeTimeNum % 60;
			freeTimeNum /= 60;
			int hourNum = freeTimeNum;
			if (hourNum > 99) {
				hourNum = 99;
				minNum = 59;
				secondNum = 59;
			}
			_labelFreeTime.enabled = true;
			_labelFreeTimeAto.enabled = true;
			_labelFreeTime.text = "{0:d2}:{1:d2}:{2:d2}".FormatString(hourNum, minNum, secondNum);
		}
		else {
			_labelFreeTime.enabled = false;
			_labelFreeTimeAto.enabled = false;
		}
	}
}
}
