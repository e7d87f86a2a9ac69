/*
 * Exposes the quest room title's premium label, title label and premium object, set in the
 * inspector, through read-only properties for other code to fill.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIQuestRoomTitle : MonoBehaviour
    {
        [SerializeField] UILabel _labelPremium;
        [SerializeField] UILabel _labelTitle;
        [SerializeField] GameObject _goPremium;

        public UILabel labelPremium { get { return _labelPremium; } }
        public UILabel labelTitle { get { return _labelTitle; } }
        public GameObject goPremium { get { return _goPremium; } }

    }
}
