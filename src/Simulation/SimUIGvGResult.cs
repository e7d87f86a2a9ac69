/*
 * Groups the GvG result screen's title label and its three result panels, set in the inspector,
 * and exposes them read-only to whatever code fills the screen.
 */
namespace Simulation
{
	using UnityEngine;

	public class SimUIGvGResult : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelTitle;

		[SerializeField]
		private SimUIGvGResultRoot1 _resultRoot1;

		[SerializeField]
		private SimUIGvGResultRoot2 _resultRoot2;

		[SerializeField]
		private SimUIGvGResultRoot3 _resultRoot3;

		public UILabel title
		{
			get
			{
				return _labelTitle;
			}
		}

		public SimUIGvGResultRoot1 resultRoot1
		{
			get
			{
				return _resultRoot1;
			}
		}

		public SimUIGvGResultRoot2 resultRoot2
		{
			get
			{
				return _resultRoot2;
			}
		}

		public SimUIGvGResultRoot3 resultRoot3
		{
			get
			{
				return _resultRoot3;
			}
		}
	}
}
