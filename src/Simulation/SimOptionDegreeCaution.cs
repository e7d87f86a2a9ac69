/*
 * Fills a degree-confirmation panel from one SimJsonDegreeData. Setup passes the data to the
 * SimUIHunterDegree display and writes its condition into the message label. The cancel and change
 * buttons are exposed so that an owning window can hook their clicks.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// オプションメニュー等のキャラクタ称号確認
	/// </summary>
	public class SimOptionDegreeCaution : MonoBehaviour
    {
        [SerializeField]
        UILabel txtMsg_;

		[SerializeField]
		private SimUIHunterDegree degree_;

        [SerializeField]
        SimUIButton buttonCancel_;

        [SerializeField]
        SimUIButton buttonChange_;

        public SimUIButton cancelButton
        {
            get
            {
                return buttonCancel_;
            }
        }

        public SimUIButton changeButton
        {
            get
            {
                return buttonChange_;
            }
        }

		public void Setup(SimJsonDegreeData degreeData)
		{
			degree_.Setup(degreeData);
            txtMsg_.text = degreeData.condition.ToString();
		}


    }
}
