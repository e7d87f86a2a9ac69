/*
 * Shows either the gear object or the monster object, never both, and remembers which one is
 * active. Gear is the starting choice.
 */
using UnityEngine;

namespace Simulation {
    public class SimUIDetailModelSubSwitch : MonoBehaviour
    {
        bool isSelectGear_;
        [SerializeField]
        SimUIButton _switchButton;
        [SerializeField]
        GameObject _gearObject;
        [SerializeField]
        GameObject _monsterObject;

        public SimUIDetailModelSubSwitch()
        {
            // Starts on gear, but only the flag is set; the objects are switched only when
            // SetButtonObject is called.
            isSelectGear_ = true;
        }
        public SimUIButton switchButton
        {
            get { return _switchButton; }
            // The assignment takes effect only when a button is already set; while the field is
            // null, the value is ignored.
            set { if (_switchButton != null) _switchButton = value; }
        }
        public bool isSelectGear
        {
            get { return isSelectGear_;}
        }
        /// <summary>
        /// Sets the flag first, and then the two objects are switched opposite to each other from
        /// that flag.
        /// </summary>
        public void SetButtonObject(bool isGear)
        {
            isSelectGear_ = isGear;            
            _gearObject.SetActive(isSelectGear_);
            _monsterObject.SetActive(!isSelectGear_);
        }
    }
}
