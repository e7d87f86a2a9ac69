/*
 * Shows one acquired item, orb or gear in a window. All three setup methods share a single pooled
 * common icon, created on first use under _iconRoot at depth 20 and reused by later calls, so
 * switching between item, orb and gear reuses one icon. releaseData_ returns it to the pool and
 * clears the field, so the next setup creates a new one.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIItemGetWindow : MonoBehaviour
	{
		private SimUICommonIcon commonIcon_;
			
		[SerializeField] private SimUIButton _okButtonSingle;
		public SimUIButton OkButtonSingle {
			get{ return _okButtonSingle; }
			set { _okButtonSingle = value; }
		}

		[SerializeField] private SimUIButton _okButton;
		public SimUIButton OkButton {
			get{ return _okButton; }
			set { _okButton = value; }
		}

		[SerializeField] private SimUIButton _exchangeButton;
		public SimUIButton ExchangeButton {
			get{ return _exchangeButton; }
			set { _exchangeButton = value; }
		}

		[SerializeField] private UILabel _getLabel;
		public UILabel GetLabel {
			get{ return _getLabel; }
			set{ _getLabel = value; }
		}

		[SerializeField] private GameObject _buttonObj01;
		public GameObject buttonObj01 {
			get{ return _buttonObj01; }
			set{ _buttonObj01 = value; }
		}

		[SerializeField] private GameObject _buttonObj02;
		public GameObject buttonObj02 {
			get{ return _buttonObj02; }
			set{ _buttonObj02 = value; }
		}

		[SerializeField] private Transform _iconRoot;

		[SerializeField] private GameObject _get;
		public GameObject getRibbon{ get{ return _get; } }

		[SerializeField] private GameObject _newFace;
		public GameObject newFace { get { return _newFace; } }

		[SerializeField] private Animation _anime;
		public Animation anime { get { return _anime; } }

        public void SetupIcon(int itemId, int level = 1, int type = 0)
        {
			if( commonIcon_ == null ){
				commonIcon_ = SimObjectPool.CreateCommonIcon(_iconRoot);
				commonIcon_.depth = 20;
			}

			commonIcon_.Setup(itemId, level, false, 1, type);
		}

		public void OrbSetup( int orbId )
		{
			if( commonIcon_ == null ){
				commonIcon_ = SimObjectPool.CreateCommonIcon(_iconRoot);
				commonIcon_.depth = 20;
			}

			// Orb and gear icons are built through the shared common icon's CreateOrbIcon or
			// CreateGearIcon, then set up.
			commonIcon_.CreateOrbIcon().Setup(orbId,1,true);
		}

		public void SetGearIcon( SimJsonGearData gearData )
		{
			if( commonIcon_ == null ){
				commonIcon_ = SimObjectPool.CreateCommonIcon(_iconRoot);
				commonIcon_.depth = 20;
			}

			commonIcon_.CreateGearIcon().Setup(gearData, false, false);
		}

        /// <summary>
        /// Only this method returns the icon to SimObjectPool. Without it, the icon created by a
        /// setup method is never handed back.
        /// </summary>
        public void releaseData_()
        {
            if (commonIcon_ != null)
            {
                SimObjectPool.ReleaseCommonIcon(commonIcon_);
                commonIcon_ = null;
            }
        }
    }
}
