/*
 * Holds the top-bar buttons for presents, the mini menu and daily missions, each with a count
 * badge. The write-only number properties show the badge object when the count is above zero and
 * write the count into its label.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUITopButtons : MonoBehaviour
    {
        [SerializeField]
        private SimUIButton _buttonPresent;
        [SerializeField]
        private UILabel _labelPresent;
        [SerializeField]
        private GameObject _goPresentBatch;

        [SerializeField]
        private SimUIButton _buttonMiniMenu;
        [SerializeField]
        private UILabel _labelMiniMenu;
        [SerializeField]
        private GameObject _goMiniMenuBatch;

        [SerializeField]
        private SimUIButton _buttonDailyMission;
        [SerializeField]
		private UILabel _labelDailyMission;
        [SerializeField]
		private GameObject _goDailyMissionBatch;



        public SimUIButton buttonPresent        { get { return this._buttonPresent; } }
		public int numberPresent {
            set {
                // Unlike the daily mission setter, the present and mini menu setters do not check
                // for null, so their widgets have to be assigned in the inspector.
                _goPresentBatch.SetActive( value > 0 );
                _labelPresent.text = value.ToString();
            }
        }

        public SimUIButton buttonMiniMenu         { get { return this._buttonMiniMenu; } }
		public int numberMiniMenu {
            set {
                _goMiniMenuBatch.SetActive( value > 0 );
                _labelMiniMenu.text = value.ToString();
            }
        }
        
        public SimUIButton buttonDailyMission        { get { return this._buttonDailyMission; } }
		public int numberDailyMission {
			set {
				if ( _goDailyMissionBatch != null ) { _goDailyMissionBatch.SetActive( value > 0 ); }
				// Daily mission counts are written as they are, with no 999 cap.
				if ( _labelDailyMission != null ) { _labelDailyMission.text = value.ToString(); }
			}
		}
    }
}
