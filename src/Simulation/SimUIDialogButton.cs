/*
 * Describes dialog buttons and applies them. SimDialogButtonInfo holds label text, a color and a
 * disabled flag, and its static presets each build a new instance from localized text.
 * SimUIDialogButton.Setup copies one of these onto a button prefab instance.
 */
using UnityEngine;
namespace Simulation
{
	public class SimDialogButtonInfo
	{
		public static SimDialogButtonInfo Yes{get{
			// Each getter builds a new object, so a caller can change the result without affecting
			// other dialogs.
			return new SimDialogButtonInfo {text=DRAROTEC.SysTextData.GetText("common_yes"),color=SimDialogButtonColor.Green};
		}}
		public static SimDialogButtonInfo No{get{
			return new SimDialogButtonInfo {text=DRAROTEC.SysTextData.GetText("common_no"),color=SimDialogButtonColor.Red};
		}}
		public static SimDialogButtonInfo NoEnable{get{
			// Same label and color as No, but the button is created disabled.
			return new SimDialogButtonInfo {text=DRAROTEC.SysTextData.GetText("common_no"),color=SimDialogButtonColor.Red,isDisable=true};
		}}
		public static SimDialogButtonInfo Confirm{get{
			return new SimDialogButtonInfo {text=DRAROTEC.SysTextData.GetText("common_confirm"),color=SimDialogButtonColor.Green};
		}}
		public static SimDialogButtonInfo Close{get{
			return new SimDialogButtonInfo {text=DRAROTEC.SysTextData.GetText("common_close"),color=SimDialogButtonColor.Green};
		}}
		public static SimDialogButtonInfo Cancel{get{
			return new SimDialogButtonInfo {text=DRAROTEC.SysTextData.GetText("common_cancel"),color=SimDialogButtonColor.Red};
		}}
		public static SimDialogButtonInfo OK{get{
			return new SimDialogButtonInfo {text=DRAROTEC.SysTextData.GetText("common_ok"),color=SimDialogButtonColor.Green};
		}}

		public string text;
		public bool isDisable;
		/// <summary>
		/// Green is used for any info built without an explicit color.
		/// </summary>
		public SimDialogButtonColor color = SimDialogButtonColor.Green;
	}

	public class SimUIDialogButton : MonoBehaviour
	{
		SimDialogButtonColor color_;
		[SerializeField]SimUIButton _button;
		[SerializeField]UILabel[] _labels;
		[SerializeField]UISprite _sprite;

		public string text{set{
			foreach( var label in _labels )
			{
				label.text = value;
			}
		}}
		public SimUIButton button{get{return _button;}}
		public SimDialogButtonColor color{get{return color_;}set{
			color_ = value;
			// The sprite name comes from the enum name in lower case; Green gives
			// "btn_common_green_01".
			_sprite.spriteName = "btn_common_"+value.ToString().ToLower()+"_01";
		}}
		public void Setup( SimDialogButtonInfo info )
		{
			text = info.text;
			color = info.color;
			// isDisable is inverted here into the button's enabled state.
			button.isEnable = !info.isDisable;
		}
	}
}
