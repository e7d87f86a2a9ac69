/*
 * Shows several rewards side by side, one pooled icon per reward. SetupIcon builds the icons only
 * while commonIcons_ is null, so later calls change nothing until releaseData_ returns every icon
 * to the pool and clears the array.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIMultiItemGetWindow : MonoBehaviour
	{
		private SimUICommonIcon[] commonIcons_;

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
		[SerializeField] private Animation _anime;
		public Animation anime { get { return _anime; } }

		/// <summary>
		/// Icon centers sit 110 units apart, which is the width plus the margin.
		/// </summary>
		private static readonly int ICON_WIDTH = 100;
		private static readonly int ICON_MARGIN = 10;

		public void SetupIcon(SimJsonRewardData[] rewardDatas)
		{
			if (commonIcons_ == null) {
				commonIcons_ = new SimUICommonIcon[ rewardDatas.Length ];
				for (int i = 0 ; i < rewardDatas.Length; ++i) {
					var icon = SimObjectPool.CreateCommonIcon(_iconRoot);
					// Depth rises by one per index, starting at 20.
					icon.depth = 20 + i;
					icon.Setup (rewardDatas [i].itemId, rewardDatas[i].itemParameter, false, -1, 0);
					commonIcons_ [i] = icon;
					// Subtracting half the total span centers the row on zero. Three rewards land
					// at -110, 0 and 110, and two land at -55 and 55. Because 110 is even, the
					// integer division is exact.
					icon.transform.localPosition = new Vector3 (
						i * (ICON_WIDTH + ICON_MARGIN) - ((rewardDatas.Length - 1) * (ICON_WIDTH + ICON_MARGIN)) / 2,
						0
					);
				}
			}
		}

		public void releaseData_()
		{
			if( commonIcons_ != null ){
				foreach(var icon in commonIcons_){
					SimObjectPool.ReleaseCommonIcon(icon);
				}
				commonIcons_ = null;
			}
		}
	}
}
