/*
 * Holds a label and a sprite assigned in the inspector and exposes them through properties so
 * other code can set their text or sprite; it has no behaviour of its own.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIMenuSubCopy : MonoBehaviour
	{
		//-------------------------------------------------
		// public
		//-------------------------------------------------
		public UILabel		textLabel{
			get	{return(_textLabel);}
			set	{_textLabel = value;}
		}
		public UISprite textSprite{
			get	{return(_textSprite);}
			set	{_textSprite = value;}
		}


		//-------------------------------------------------
		// private
		//-------------------------------------------------
		[SerializeField]private UILabel			_textLabel;
		[SerializeField]private UISprite			_textSprite;
	}
}
