/*
 * Component behind the recording dialog that exposes its OK, cancel and mic buttons and its
 * animation, and ties the mic toggle to the shared setting. The mic state is held as the enabled
 * flag of a sprite. Setting the toggle also writes SimLobiSetting.useMic and applies the value to
 * the recorder.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimUILobiRecDialog : MonoBehaviour
    {
        #region accesser

        [SerializeField]
        SimUIButton _buttonOK;
        public SimUIButton buttonOK { get { return _buttonOK; } }

        [SerializeField]
        SimUIButton _buttonCancel;
        public SimUIButton buttonCancel { get { return _buttonCancel; } }

        [SerializeField]
        SimUIButton _buttonMic;
        public SimUIButton buttonMic { get { return _buttonMic; } }

        [SerializeField]
        UISprite _spriteMic;
        public bool toggleMic
        {
            get { return _spriteMic.enabled; }
            set
            {
                _spriteMic.enabled = value;
                SimLobiSetting.useMic = value;
                SimLobiSetting.SetMicEnable(value);
            }
        }

        [SerializeField]
        Animation _anime;
        public Animation anime { get { return _anime; } }
#endregion

        private void Start()
        {
            SysLobiRec.onMicEnableError += OnMicEnableError;
        }

        private void OnDestroy()
        {
            SysLobiRec.onMicEnableError -= OnMicEnableError;
        }

        /// <summary>
        /// Subscribed in Start and removed in OnDestroy; on a mic error this turns the toggle off,
        /// which through the setter also turns the mic setting off.
        /// </summary>
        void OnMicEnableError(string message)
        {
            toggleMic = false;
        }
    }
}
