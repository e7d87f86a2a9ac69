/*
 * Builds the panel for arousing one gear. cmdCreate loads three prefabs asynchronously and, once
 * all have loaded, places them on the panel as the ability display, the material soul display and
 * the start button, each filled from the gear. UpdateView refills those same components for
 * another gear, so it can only run after cmdCreate has created them. The start button is enabled
 * only when the recipe, gold and exceed-limit checks all pass. release_ destroys the created
 * objects and is called from both cmdRelease and OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimArousalGearView : SimPanelView
	{
		private SimJsonGearData originGearData_;

		/// <summary>
		/// The enum values index both ResourceNames and requests_, and Num sizes both, so entries
		/// must stay in the same order.
		/// </summary>
		private enum ResourceType : int
		{
			ArousalAbility,
			ArousalSoul,
			ArousalButton,
			Num
		}
		private SysResourceRequest[] requests_;
		private string[] ResourceNames = new string[(int)ResourceType.Num]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/SimEquipGearArake.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/SimEquipIndicateMaterialSoul.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipStrengthenBtn.prefab"

		};		

		private SimUIArousalAbility arousalAbility_;
		private SimUIArousalSoul arousalSoul_;
		private SimUIEquipStrengthBtn arousalButton_;

		private bool isBaseChange_;

		public SimArousalGearView(SimJsonGearData gearData, bool isBaseButton = true)
		{
			originGearData_ = gearData;
			// Decides whether the button's change control is displayed.
			isBaseChange_ = isBaseButton;
		}

		/// <summary>
		/// 防具データビュー
		/// </summary>
		public SimUIArousalAbility arousalAbility{ get { return arousalAbility_; }}

		/// <summary>
		/// 防具進化素材ビュー
		/// </summary>
		public SimUIArousalSoul arousalSoul{ get { return arousalSoul_; }}

		/// <summary>
		/// 開始ボタンビュー
		/// </summary>
		public SimUIEquipStrengthBtn arousalButton { get { return arousalButton_; }}



		public void UpdateView(SimJsonGearData gearData)
		{
			originGearData_ = gearData;

			arousalAbility.Setup(originGearData_);
			arousalAbility.gearIcon.showLabel = SimUIGearIcon.IconLabel.Arousal;

			arousalSoul.Setup(originGearData_);

			//開始ボタン 
			int num = Mathf.Min(originGearData_.awakeCount + 1, SimBaseDataUtil.GetBaseData(originGearData_).awake.Length-1);
			arousalButton_.SetupNeedExceedLimitLabel(SimBaseDataUtil.GetBaseData(originGearData_).awake[num],
			                                     originGearData_);
			// All three checks must pass. The && operator stops at the first failing check.
			arousalButton_.startButton.isEnable = arousalSoul_.CheckRecipe(originGearData_) &&
												  arousalSoul_.CheckNeedGold(originGearData_) &&
			                                      arousalButton_.CheckNeedExceedLimitLabel(originGearData_);
			arousalButton_.SetupShortRecipe(SimBaseDataUtil.GetBaseData(originGearData_).awake[num].shortRecipe);
			// The short recipe is enabled only when the gear's exceed limit meets the stage's
			// requirement.
			arousalButton_.EnableShortRecipe(SimBaseDataUtil.GetBaseData(originGearData_).awake[num].shortRecipe,
			                             (SimBaseDataUtil.GetBaseData(originGearData_).awake[num].needExceedLimit <= originGearData_.exceedLimit));
		}


		/// <summary>
		/// 初期描画生成
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				// All loads start together in phase 0, and phase 1 returns until every request is
				// done.
				for(int i = 0; i < (int)ResourceType.Num; i++)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}

				++phase;
				break;

			case 1:
				for(int i = 0; i < (int)ResourceType.Num; i++)
				{
					if(!requests_[i].isDone)
					{
						return;
					}
				}

				// Each prefab is placed on this view's panel with top anchoring, and its component
				// is taken from the new object.
				arousalAbility_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.ArousalAbility].prefab).GetComponent<SimUIArousalAbility>();
				arousalAbility_.Setup(originGearData_);

				arousalSoul_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.ArousalSoul].prefab).GetComponent<SimUIArousalSoul>();
				arousalSoul_.Setup(originGearData_);

				arousalButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.ArousalButton].prefab).GetComponent<SimUIEquipStrengthBtn>();
				arousalButton_.startButton.isEnable = arousalSoul_.CheckRecipe(originGearData_) &&
                                              arousalSoul_.CheckNeedGold(originGearData_) &&
				                                  arousalButton_.CheckNeedExceedLimitLabel(originGearData_);
				arousalButton_.SetupButtonLabel(SysTextData.GetText("equip_arousal_start"), SysTextData.GetText("equip_arousal_change"), SysTextData.GetText("equip_short_arousal"));
				// Set during creation only; UpdateView leaves the change button's display
				// unchanged.
				arousalButton_.changeButton.isDisplay = isBaseChange_;

				int num = Mathf.Min(originGearData_.awakeCount + 1, SimBaseDataUtil.GetBaseData(originGearData_).awake.Length-1);
				arousalButton_.SetupShortRecipe(SimBaseDataUtil.GetBaseData(originGearData_).awake[num].shortRecipe);
				arousalButton_.SetupNeedExceedLimitLabel(SimBaseDataUtil.GetBaseData(originGearData_).awake[num], originGearData_);
				arousalButton_.EnableShortRecipe(SimBaseDataUtil.GetBaseData(originGearData_).awake[num].shortRecipe,
				                             (SimBaseDataUtil.GetBaseData(originGearData_).awake[num].needExceedLimit <= originGearData_.exceedLimit));

				Done();
				break;
			}
		}

		/// <summary>
		/// 解放イベント
		/// </summary>
		public override void cmdRelease()
		{
			release_();
			Done();
		}

		/// <summary>
		/// Releasing here as well covers a view destroyed without cmdRelease; the null checks in
		/// release_ make a second call do nothing.
		/// </summary>
		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// 解放
		/// </summary>
		protected void release_()
		{
			// 防具強化アイコンデータの削除
			if(arousalAbility_ != null)
			{
				// Each field is set to null after its object is destroyed, so later calls skip
				// objects already destroyed.
				GameObject.Destroy(arousalAbility_.gameObject);
				arousalAbility_ = null;
			}
			// 防具強化素材データの削除
			if(arousalSoul_ != null)
			{
				GameObject.Destroy(arousalSoul_.gameObject);
				arousalSoul_ = null;
			}
			// 強化するボタンデータの削除
			if(arousalButton_ != null)
			{
				GameObject.Destroy(arousalButton_.gameObject);
				arousalButton_ = null;
			}
		}
	}

}
