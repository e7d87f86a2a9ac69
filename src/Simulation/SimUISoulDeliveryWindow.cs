/*
 * Backs a delivery dialog for either a soul or an orb. Each Setup overload reads base data for the
 * item, fills the name, unit price, possession count, total gold and min, now and max count
 * labels, resets the slider to 0, creates an icon under _soulIconTransform and sets selectNum to
 * 1. SliderButtonPlusMinus then moves selectNum by one between 1 and a caller-given target and
 * shifts the slider to match. The caller supplies that target, and no label is changed after
 * Setup.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUISoulDeliveryWindow : MonoBehaviour
	{
		/// <summary>
		/// Only the soul Setup assigns this; orbData_ is assigned only by the orb Setup.
		/// </summary>
		private SimJsonSoulData soulData_;

		[SerializeField]
		private UILabel _titleLabel;
		[SerializeField]
		private UILabel _nameLabel;
		[SerializeField]
		private UILabel _gainGoldLabel;
		[SerializeField]
		private UILabel _possessionNumLabel;
		[SerializeField]
		private UILabel _minNumLabel;
		[SerializeField]
		private UILabel _maxNumLabel;
		[SerializeField]
		private UILabel _nowNumLabel;
		[SerializeField]
		private UILabel _totalGoldLabel;
		[SerializeField]
		private SimUIButton _deliveryButton;
		[SerializeField]
		private SimUIButton _cancelButton;
		[SerializeField]
		private UISlider _deliverySlider;
		[SerializeField]
		private Transform _soulIconTransform;
		[SerializeField]
		private Animation _anime;
		[SerializeField]
		private SimUIButton _plusButton;
		[SerializeField]
		private SimUIButton _minusButton;

		private SimUISoulIcon soulIcon_;
		private SimJsonOrbData orbData_;
		private SimUIOrbIcon orbIcon_;

		public UILabel nameLabel
		{
			get
			{
				return _nameLabel;
			}
			set
			{
				 _nameLabel = value;
			}
		}
		public UILabel gainGoldLabel
		{
			get
			{
				return _gainGoldLabel;
			}
			set
			{
				 _gainGoldLabel = value;
			}
		}
		public UILabel possessionNumLabel
		{
			get
			{
				return _possessionNumLabel;
			}
			set
			{
				 _possessionNumLabel = value;
			}
		}
		public UILabel minNumLabel
		{
			get
			{
				return _minNumLabel;
			}
			set
			{
				 _minNumLabel = value;
			}
		}
		public UILabel maxNumLabel
		{
			get
			{
				return _maxNumLabel;
			}
			set
			{
				 _maxNumLabel = value;
			}
		}
		public UILabel nowNumLabel
		{
			get
			{
				return _nowNumLabel;
			}
			set
			{
				 _nowNumLabel = value;
			}
		}
		public UILabel totalGoldLabel
		{
			get
			{
				return _totalGoldLabel;
			}
			set
			{
				 _totalGoldLabel = value;
			}
		}
		public SimUIButton deliveryButton
		{
			get
			{
				return _deliveryButton;
			}
			set
			{
				 _deliveryButton = value;
			}
		}
		public SimUIButton cancelButton
		{
			get
			{
				return _cancelButton;
			}
			set
			{
				 _cancelButton = value;
			}
		}
		public SimUIButton plusButton
		{
			get
			{
				return _plusButton;
			}
			set
			{
				 _plusButton = value;
			}
		}
		public SimUIButton minusButton
		{
			get
			{
				return _minusButton;
			}
			set
			{
				 _minusButton = value;
			}
		}
		public UISlider deliverySlider
		{
			get
			{
				return _deliverySlider;
			}
			set
			{
				 _deliverySlider = value;
			}
		}
		public Animation anime
		{
			get
			{
				return _anime;
			}
		}

		private int selectNum_;
		public int selectNum
		{
			get
			{
				return selectNum_;
			}
			set
			{
				selectNum_ = value;
			}
		}

		public void Setup(SimJsonSoulData soulData)
		{
			soulData_ = soulData;

			SimJsonSoulBaseData soulData_base = SimBaseDataUtil.GetSoulBaseData(soulData_.id);
			// When no base data exists, the soul is still stored but the labels, icon and
			// selectNum_ are left unchanged.
			if(soulData_base == null){
				return;
			}

			_nameLabel.text = soulData_base.name;
			_gainGoldLabel.text = soulData_base.price.ToString();
			_possessionNumLabel.text = soulData_.num.ToString();
			// Total gold starts at one unit price, matching selectNum_ being set to 1 below.
			_totalGoldLabel.text = soulData_base.price.ToString();

			// The single-element argument array is reused: "1" fills the min and now labels, then
			// the soul count fills the max label.
			string[] texts = new string[1];

			texts[0] = "1";
			_titleLabel.text = SysTextData.GetText("equip_soul_delivery");
			_minNumLabel.text = SysTextData.GetText("equip_soul_num",texts);
			_nowNumLabel.text = SysTextData.GetText("equip_soul_num", texts);

			texts[0] = soulData_.num.ToString();
			_maxNumLabel.text = SysTextData.GetText("equip_soul_num", texts);

			_deliverySlider.value = 0.0f;

			// Every Setup call instantiates another icon under the same transform.
			soulIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab").InstantiateAsChild(_soulIconTransform).GetComponent<SimUISoulIcon>();
			soulIcon_.Setup(soulData_);
            soulIcon_.number = -1;

			selectNum_ = 1;
		}

		public void Setup(SimJsonOrbData orbData)
		{
			orbData_ = orbData;

			SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetOrbBaseData(orbData_.id);
			SimJsonOrbLevelBaseData orbLevelBaseData = SimBaseDataUtil.GetOrbLevelBaseData(orbData_.id, orbData_.level);
			if(orbBaseData == null){
				return;
			}

			_nameLabel.text = orbBaseData.name;
			_gainGoldLabel.text = orbLevelBaseData.price.ToString();
			// The same non-equipped count is computed again below for the max label, so both
			// labels show one number.
			_possessionNumLabel.text = SimItemUtil.GetNoneEquipPossession(orbData_.id, orbData_.level).ToString();
			_totalGoldLabel.text = orbLevelBaseData.price.ToString();

			string[] texts = new string[1];

			texts[0] = "1";
			_titleLabel.text = SysTextData.GetText("equip_orb_delivery");
			_minNumLabel.text = SysTextData.GetText("equip_soul_num",texts);
			_nowNumLabel.text = SysTextData.GetText("equip_soul_num", texts);

			texts[0] = SimItemUtil.GetNoneEquipPossession(orbData_.id, orbData_.level).ToString();
			_maxNumLabel.text = SysTextData.GetText("equip_soul_num", texts);

			_deliverySlider.value = 0.0f;

			// The orb icon is placed under the same transform as the soul icon.
			orbIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab").InstantiateAsChild(_soulIconTransform).GetComponent<SimUIOrbIcon>();
			orbIcon_.Setup(orbData_);

			selectNum_ = 1;
		}

		public void SliderButtonPlusMinus(int targetNum, bool isPlus = true)
		{
			// Minus at 1 and plus at targetNum do nothing, so a count that starts at 1 stays
			// within 1 to targetNum.
			if( (selectNum_ == 1 && !isPlus ) || (selectNum_ == targetNum && isPlus) ){
				return;
			}

			int num = 1;
			if(!isPlus){
				num = -1;
			}
			selectNum_ += num;

			// Each step moves the slider by 1/targetNum in the chosen direction; with targetNum 5
			// that is 0.2.
			float addValue = (1.0f/targetNum)* num;
			// Stepping down to targetNum-1 shrinks the step to 80%; with targetNum 5, going from 5
			// to 4 moves the slider from 1.0 to 0.84.
			if(selectNum == targetNum-1 && !isPlus){
				addValue *= 0.8f;
			}
			_deliverySlider.value += addValue;

			// Endpoints are checked first and snap exactly: a count of 1 gives 0 and a count of
			// targetNum gives 1, so with targetNum 2 a step up yields 1.0.
			if(selectNum == 1){
				_deliverySlider.value = 0.0f;
			} else if(selectNum == targetNum){
				_deliverySlider.value = 1.0f;
			} else if(selectNum_ == 2 && isPlus){
				_deliverySlider.value = addValue * 2.1f;
			}
		}
	}
}
