/*
 * Exposes the third GvG result panel's information label to the code that fills it.
 */
namespace Simulation
{
	using UnityEngine;

	public class SimUIGvGResultRoot3 : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelInformation;

		public UILabel labelInformation
		{
			get
			{
				return _labelInformation;
			}
		}
	}
}
