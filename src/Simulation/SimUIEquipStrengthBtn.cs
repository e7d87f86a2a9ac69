/*
 * Holds the enhancement screen's buttons and labels and configures them from recipe and gear data.
 * Shortcut buttons depend on two counts: one button appears when only the item count or only the
 * rainbow count is positive, and the two-slot button appears when both are. EnableShortRecipe uses
 * the same conditions to toggle whichever button SetupShortRecipe showed. The exceed-limit methods
 * compare the gear's exceedLimit against the requirement of the next awake stage. Awake looks up
 * the gem reset button by object name when it is not assigned, so the button may stay null and
 * later code checks for that.
 */
using UnityEngine;
using DRAROTEC; //※必須

namespace Simulation
{
	//==================================================================================================//
	// 強化ボタン
	//==================================================================================================//
	public class SimUIEquipStrengthBtn : MonoBehaviour
	{
		//==================================================================================================//
		//   public
		//==================================================================================================//
		//-----------------------------------------------------//
		// プロパティ
		//-----------------------------------------------------//
		public SimUIButton startButton{
			get	{return(_strStartButton);}
			set	{_strStartButton = value;}
		}
		
		public SimUIButton changeButton{
			get	{return(_strChangeButton);}
			set	{_strChangeButton = value;}
		}

		public SimUIButton shortOneButton{
			get	{return(_strShortOneButton);}
			set	{_strShortOneButton = value;}
		}

		public SimUIButton shortTwoButton{
			get	{return(_strShortTwoButton);}
			set	{_strShortTwoButton = value;}
		}

		public SimUIButton gemResetButton{
			get	{return(_gemResetButton);}
			set	{_gemResetButton = value;}
		}
		
		//-----------------------------------------------------//
		// パブリックメソッド
		//-----------------------------------------------------//
		void Awake()
		{
			if(_gemResetButton==null){
                GameObject obj  = GameObject.Find("btn_gem_reset");
                if(obj != null){
                    _gemResetButton = obj.GetComponent<SimUIButton>();
                }
			}
		}

		public void SetupShortRecipe(SimJsonShortRecipeData shortRecipe){
			_strShortOneButton.isDisplay = false;
			_strShortTwoButton.isDisplay = false;
			if(_gemResetButton !=null){
				_gemResetButton.isDisplay = false;
			}
			// The three conditions are mutually exclusive; when both counts are 0, both shortcut
			// buttons stay hidden.
			if(shortRecipe.num > 0 && shortRecipe.rainbowNum == 0){
				_strShortOneButton.isDisplay = true;
				_shortOneLabel.text = SysTextData.GetText("common_possession", shortRecipe.num);
				// The item id is zero-padded to eight digits, so id 123 gives item_00000123.png.
				_shortOneTexture.filename = SysStringExtension.FormatString ("Assets/DLC/2DTextures/Item_Icon/item_{0:d8}.png", shortRecipe.itemId);
			}
			if(shortRecipe.num == 0 && shortRecipe.rainbowNum > 0){
				_strShortOneButton.isDisplay = true;
				_shortOneLabel.text = SysTextData.GetText ("common_possession", shortRecipe.rainbowNum);
				_shortOneTexture.filename = "Assets/DLC/2DTextures/Item_Icon/item_10000002.png";
			}
			if(shortRecipe.num > 0 && shortRecipe.rainbowNum > 0){
				_strShortTwoButton.isDisplay = true;
				//レインボー
				_shortTwoLabel[0].text = SysTextData.GetText ("common_possession", shortRecipe.rainbowNum);
				_shortTwoTexture[0].filename = "Assets/DLC/2DTextures/Item_Icon/item_10000002.png";
				//アイテム
				_shortTwoLabel[1].text = SysTextData.GetText ("common_possession", shortRecipe.num);
				_shortTwoTexture[1].filename = SysStringExtension.FormatString ("Assets/DLC/2DTextures/Item_Icon/item_{0:d8}.png", shortRecipe.itemId);
			}
		}

		/// <summary>
		/// Mirrors the conditions in SetupShortRecipe, so only the button that was shown is enabled
		/// or disabled.
		/// </summary>
		public void EnableShortRecipe(SimJsonShortRecipeData shortRecipe, bool isEnable)
		{
			if (shortRecipe.num > 0 && shortRecipe.rainbowNum == 0)
			{
				_strShortOneButton.isEnable = isEnable;
			}
			if (shortRecipe.num == 0 && shortRecipe.rainbowNum > 0)
			{
				_strShortOneButton.isEnable = isEnable;
			}
			if (shortRecipe.num > 0 && shortRecipe.rainbowNum > 0)
			{
				_strShortTwoButton.isEnable = isEnable;
			}
		}

		public void SetupButtonLabel(string startText, string changeText, string titleText)
		{
			_startLabel.text = startText;
			_changeLabel.text = changeText;
			_titleOneLabel.text = titleText;
			_titleTwoLabel.text = titleText;
		}
		
		public void SetupNeedExceedLimitLabel(SimJsonGearAwakeBaseData awakeBase, SimJsonGearData gearData){

			_needObject.SetActive(false);
			
			// Passes only when awakeCount is at least 1, so the requirement is never shown for
			// gear that has not yet awakened.
			if( gearData.awakeCount + 1 > 1 )
			{
				SimJsonGearBaseData		data = SimBaseDataUtil.GetBaseData(gearData);
				
				// The next stage index, awakeCount + 1, must exist in the base data's awake table;
				// at the last stage nothing is shown.
				if( data.awake.Length > gearData.awakeCount + 1 )
				{
					if (awakeBase.needExceedLimit != 0)
					{
						_needObject.SetActive(true);
						_needExceedLimitLabel.text = awakeBase.needExceedLimit . ToString();
						
						// Red by default; the color changes only once exceedLimit reaches the
						// requirement.
						_needExceedLimitLabel.color = new Color(1, 0, 0, 1);
						if (gearData.exceedLimit >= awakeBase.needExceedLimit)
						{
							_needExceedLimitLabel.color = new Color(255, 255, 255, 1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Example: awake length 3 and awakeCount 1 gives index 2, which exists, so exceedLimit 5
		/// against a requirement of 4 returns true; with awakeCount 2, 3 &lt;= 3 returns false.
		/// Unlike SetupNeedExceedLimitLabel, this reads the requirement from data.awake itself
		/// rather than from a passed awakeBase.
		/// </summary>
		public bool CheckNeedExceedLimitLabel(SimJsonGearData gearData){
			SimJsonGearBaseData data = SimBaseDataUtil.GetBaseData(gearData);
			if (data.awake.Length <= gearData.awakeCount + 1)
			{
				return false;
			}
			if (gearData.exceedLimit >= data.awake[gearData.awakeCount + 1].needExceedLimit)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		//==================================================================================================//
		//  private
		//==================================================================================================//
		//-----------------------------------------------------//
		// フィールド
		//-----------------------------------------------------//
		[SerializeField]private SimUIButton			_strStartButton;
		[SerializeField]private SimUIButton			_strChangeButton;
		
		[SerializeField]private UILabel				_startLabel;
		[SerializeField]private UILabel				_changeLabel;
	

		[SerializeField]private SimUIButton 		_strShortOneButton;
		[SerializeField]private SimUIButton 		_strShortTwoButton;
		[SerializeField]private SimUITextureLoader	_shortOneTexture;
		/// <summary>
		/// Element 0 holds the rainbow item and element 1 the regular item, as SetupShortRecipe
		/// writes them, so these arrays need at least two entries.
		/// </summary>
		[SerializeField]private SimUITextureLoader[]	_shortTwoTexture;
		[SerializeField]private UILabel				_shortOneLabel;
		[SerializeField]private UILabel[]				_shortTwoLabel;
		[SerializeField]private UILabel				_titleOneLabel;
		[SerializeField]private UILabel				_titleTwoLabel;
		
		[SerializeField]private UILabel				_needExceedLimitLabel;
		[SerializeField]private GameObject			_needObject;
		[SerializeField]private SimUIButton			_gemResetButton;
	}
}
