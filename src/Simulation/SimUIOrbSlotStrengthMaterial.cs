/*
 * Holds references to four labels and two buttons set in the inspector and exposes each through a
 * get/set property; it has no behaviour of its own.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIOrbSlotStrengthMaterial : MonoBehaviour
	{
		[SerializeField]
		private  UILabel 	 _baseNumberLabel;
		[SerializeField]
		private  UILabel 	 _selectNumberLabel;
		[SerializeField]
		private UILabel 	 _successLabel;
		[SerializeField]
		private UILabel      _needGoldLabel;
		[SerializeField]
		private  SimUIButton _okButton;
		[SerializeField]
		private  SimUIButton _resetButton;

		/// <summary>
		/// The setters replace the referenced component itself, not its text, so an assignment
		/// changes what later reads of that property return.
		/// </summary>
		public UILabel baseNumberLabel 
		{
			get { return _baseNumberLabel;}
			set { _baseNumberLabel = value; }
		}

		public UILabel selectNumber
		{
			get { return _selectNumberLabel;}
			set { _selectNumberLabel = value; }
		}

		public UILabel successLabel
		{
			get { return _successLabel;}
			set { _successLabel = value; }
		}

		public UILabel needGoldLabel
		{
			get { return _needGoldLabel;}
			set { _needGoldLabel = value; }
		}


		public SimUIButton OkButton
		{
			get { return _okButton;}
			set { _okButton = value; }
		}
		
		public SimUIButton ResetButton
		{
			get { return _resetButton;}
			set { _resetButton = value; }
		}

	}
}
