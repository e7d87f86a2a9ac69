/*
 * Holds an alchemy tab's serialized buttons, lock object and lock label and exposes them
 * read-only, so other code can set them up.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIAlchemyTab : MonoBehaviour
	{
		[SerializeField]	private SimUIButton[] 	_buttons;
		[SerializeField]	private GameObject		_goLock;
		[SerializeField]	private UILabel			_labelLock;
		
		public SimUIButton[] buttons
		{
			get
			{
				return _buttons;
			}
		}
		
		public GameObject goLock
		{
			get
			{
				return _goLock;
			}
		}
		
		public UILabel labelLock
		{
			get
			{
				return _labelLock;
			}
		}	
	}
}
