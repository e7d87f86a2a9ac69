/*
 * Exposes a serialized switch button and the sprite drawn for it, so other menu code can reach
 * both.
 */
namespace Simulation {
	using UnityEngine;

	public class SimUIMenuSubSwitch : MonoBehaviour
	{
		[SerializeField]
		private SimUIButton _switchButton;
		
		[SerializeField]
		private UISprite _switchSprite;
		
		public SimUIButton switchButton
		{
			get { return _switchButton; }
			set {
				if( _switchButton != null )
				{
					_switchButton = value; 
				}
			}
		}
		
		public UISprite switchSprite
		{
			get { return _switchSprite; }
		}
		
		
	}
}
