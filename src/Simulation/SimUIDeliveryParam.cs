/*
 * Holds references, assigned in the inspector, to the labels and buttons of the delivery parameter
 * panel and exposes them through properties, all of them settable except medalObject. Setup writes
 * the starting text into the four labels.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIDeliveryParam : MonoBehaviour
    {
        #region プロパティ
        /*プロパティ**************************************************/
        //--------------------------------------
        public UILabel gainGoldLabel { 
            // The setters replace the referenced label component itself, not its text; a null
            // assigned here makes Setup throw when it writes that label.
            get {
                return _gainGoldLabel;
            }
            set {
                _gainGoldLabel = value;
            }
        }
        //--------------------------------------
        public UILabel gainHunterMedalLabel
        {
            get
            {
                return _gainHunterMedalLabel;
            }
            set
            {
                _gainHunterMedalLabel = value;
            }
        }
        //--------------------------------------
        public UILabel gainHunterRewardLabel
        {
            get
            {
                return _gainHunterRewardLabel;
            }
            set
            {
                _gainHunterRewardLabel = value;
            }
        }
        //--------------------------------------
        public UILabel selectNumber
        {
            get
            {
                // The selectNumber property reads and writes the field named _selectNumberLabel.
                return _selectNumberLabel;
            }
            set
            {
                _selectNumberLabel = value;
            }
        }
        //--------------------------------------`
        public SimUIButton OkButton
        {
            get
            {
                return _okButton;
            }
            set
            {
                _okButton = value;
            }
        }
		//--------------------------------------`
		public SimUIButton ResetButton
		{
			get
			{
				return _resetButton;
			}
			set
			{
				_resetButton = value;
			}
		}
		//--------------------------------------
		public SimUIButton PackageButton
		{
			get
			{
				return _packageButton;
			}
			set
			{
				_packageButton = value;
			}
		}
		//--------------------------------------
		public GameObject medalObject {
			// medalObject has only a getter, so the object can only be changed through the
			// serialized field.
			get{
				return _medalObject;
			}
		}
		

        /****************************************************************/
        #endregion

        #region 生成時注入
        /*【生成時注入】*********************************************/
        //--------------------------------------        
        [SerializeField]
        private UILabel _gainGoldLabel;
        //--------------------------------------        
        [SerializeField]
        private UILabel _gainHunterMedalLabel;
        //--------------------------------------        
        [SerializeField]
        private UILabel _gainHunterRewardLabel;
        //--------------------------------------        
        [SerializeField]
        private UILabel _selectNumberLabel;
        //--------------------------------------
        [SerializeField]
        private SimUIButton _okButton;
		//--------------------------------------
		[SerializeField]
		private SimUIButton _resetButton;
		//--------------------------------------
		[SerializeField]
		private SimUIButton _packageButton;
		//--------------------------------------
		[SerializeField]
		private GameObject _medalObject;
        /****************************************************************/
        #endregion

		public void Setup()
		{
			// The gain labels start as 0 and the selection as 0/10, with the 10 written as fixed
			// text here.
			_gainGoldLabel.text = "0";
			_gainHunterMedalLabel.text = "0";
			_gainHunterRewardLabel.text = "0";
			_selectNumberLabel.text = "0/10";
		}
    }
}
