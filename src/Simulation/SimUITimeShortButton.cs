/*
 * Button that shows one cost item: its name on every title label, how many the player holds, and
 * its icon. Setup fills all three from the item's base data and writes the count in red when the
 * button is disabled.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUITimeShortButton : MonoBehaviour
	{
		[SerializeField]
		private SimUIButton		_button;
	
		[SerializeField]
		private UILabel[]		_labels;

		[SerializeField]
		private UILabel			_numLabel;

		[SerializeField]
		private SimUITextureLoader _texture;
		
		//==========================================================================
		///	<summary>
		/// テキストを設定
		/// </summary>
		//==========================================================================
		public string text
		{
			set
			{
				// タイトル
				foreach( UILabel label in _labels )
				{
					label.text = value;
				}
			}
		}
		
		//==========================================================================
		///	<summary>
		/// テキストを設定
		/// </summary>
		//==========================================================================
		public string numText
		{
			set
			{
				_numLabel.text = value;
			}
		}
		
		//==========================================================================
		///	<summary>
		/// ボタンを返す
		/// </summary>
		//==========================================================================
		public SimUIButton button
		{
			get{ return _button; }
		}

		//==========================================================================
		///	<summary>
		/// ボタンを設定
		/// </summary>
		//==========================================================================
		public void Setup( int itemId, int num )
		{
			SimJsonItemBaseData itemBaseData = SimBaseDataUtil.GetItemBaseData( itemId );
			if ( itemBaseData == null )
			{
				// For an unknown item id, the labels and icon keep their earlier content.
				return;
			}

			text = itemBaseData.name;
			numText = SysTextData.GetText( "common_possession", num );

			// The id is zero-padded to eight digits; for example, 42 becomes item_00000042.png.
			_texture.filename = SysStringExtension.FormatString( "Assets/DLC/2DTextures/Item_Icon/item_{0:d8}.png", itemId );

			// The count is wrapped in the [ff0000] and [-] color markup, so the button's isEnable
			// must already be set when Setup runs.
			if ( !_button.isEnable )
			{
				numText = "[ff0000]" + SysTextData.GetText( "common_possession", num ) + "[-]";
			}
		}
	}
}
