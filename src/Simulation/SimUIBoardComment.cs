/*
 * Holds the board's input bar: the send, reload, stamp, close, all and history buttons, the stamp
 * panel with its scroll view, and the text input. On Start it hooks the input's change event and
 * shows reload in place of send. Each change refits the input and shows send only when the text is
 * non-empty after trimming; otherwise it shows reload. showStamp can only be set, and it toggles
 * the stamp panel object.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIBoardComment : MonoBehaviour
    {
        #region Variable

        [SerializeField]
        private SimUIButton _button;
        [SerializeField]
        private SimUIButton _buttonReload;
        [SerializeField]
        private SimUIButton _buttonStamp;
        [SerializeField]
        private SimUIButton _buttonStampClose;
        [SerializeField]
        private SimUIButton _buttonAll;
        [SerializeField]
        private SimUIButton _buttonHistory;
        [SerializeField]
        private GameObject _goStamp;
        [SerializeField]
        private SimUIScrollView _scrollView;

        [SerializeField]
        private UIInput _input;
        #endregion

         #region Property

        //送信ボタン
        public SimUIButton button { get { return _button; } }
        //再読込ボタン
        public SimUIButton buttonReload { get { return _buttonReload; } }
        //スタンプボタン
        public SimUIButton buttonStamp { get { return _buttonStamp; } }
        //スタンプ閉じるボタン
        public SimUIButton buttonStampClose { get { return _buttonStampClose; } }
        //ドラッグエリアのオブジェクト
        public SimUIScrollView scrollView { get { return _scrollView; } }

        /// <summary>
        /// Write-only: it sets the stamp panel's active state and cannot be read back.
        /// </summary>
        public bool showStamp
        {
            set
            {
                _goStamp.SetActive(value);
            }
        }

        public UIInput input { get { return _input; } }

        public SimUIButton buttonAll { get { return _buttonAll; } }
        public SimUIButton buttonHistory { get { return _buttonHistory; } }
        #endregion

        #region Function
        private void Start()
        {
            // The buttons are set up only when an input is assigned. The stamp panel is hidden
            // either way.
            if (input)
            {
                input.onChange.Add(new EventDelegate(onChange));
                _button.isDisplay = false;
                _buttonReload.isDisplay = true;
            }
            showStamp = false;
        }

        void onChange()
        {
            if (input)
            {
                SimTextUtil.JustFit(input);

                // TrimEnd with an empty array trims whitespace, so input of only spaces or
                // newlines counts as no text.
                bool haveText = !input.value.TrimEnd(new char[0]).IsNullOrEmpty();
                _button.isDisplay = haveText;
                _buttonReload.isDisplay = !haveText;
            }
        }
        #endregion
    }
}
