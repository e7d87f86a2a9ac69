/*
 * Lets the player turn delivery conditions on and off as bit flags, with one button and one check
 * mark per flag, and then confirm or cancel with yes and no buttons. A caller sets
 * deliveryCondition and calls BeginAcceptButtonPress to attach the handlers. isDone or isCancel
 * becomes true when yes or no is pressed, and EndAcceptButtonPress detaches the handlers again.
 */
using System;
using UnityEngine;

namespace Simulation
{
    // 贈与条件ダイアログ
    public class SimUIDeliveryPackage : MonoBehaviour
    {
        /*プロパティ**************************************************/
        //--------------------------------------
        public SimPackageDeliveryCondition deliveryCondition
        {
            get
            {
                return deliveryCondition_;
            }
            set
            {
                // Setting the mask refreshes the check marks, so the shown ticks follow the stored
                // value.
                deliveryCondition_ = value;
                updateCondition_();
            }
        }
        private SimPackageDeliveryCondition deliveryCondition_;
        //--------------------------------------
        public bool isDone { get; set; }
        public bool isCancel { get; set; }
        //--------------------------------------
        public Animation anime
        {
            get { return _anime; }
        }

        /****************************************************************/

        public void BeginAcceptButtonPress()
        {
            foreach (var item in _buttonCondition)
            {
                // Each button's number is set to its condition's integer value, so
                // OnPressCondition can cast the number straight back to the flag.
                item.button.buttonNo = (int)item.condition;
                item.button.onPressOn += OnPressCondition;
            }

            _buttonYES.onPressOn += OnPressYES;
            _buttonNO.onPressOn += OnPressNO;

            // Only isDone is cleared here; isCancel keeps its previous value.
            isDone = false;
        }

        public void EndAcceptButtonPress()
        {
            foreach (var item in _buttonCondition)
            {
                item.button.onPressOn -= OnPressCondition;
            }

            _buttonYES.onPressOn -= OnPressYES;
            _buttonNO.onPressOn -= OnPressNO;
        }

        void OnPressCondition(int buttonNo)
        {
            SimPackageDeliveryCondition condition = (SimPackageDeliveryCondition)buttonNo;

            // Turns the pressed flag on or off: with the mask at 1, a button of value 2 makes it
            // 3, and pressing that button again brings it back to 1.
            if ((deliveryCondition_ & condition) == 0)
            {
                deliveryCondition_ |= condition;
            }
            else
            {
                deliveryCondition_ = deliveryCondition_ & ~condition;
            }

            updateCondition_();
        }

        void OnPressYES(int buttonNo)
        {
            isDone = true;
        }

        void OnPressNO(int buttonNo)
        {
            isCancel = true;
        }

        private void updateCondition_()
        {
            foreach (var item in _buttonCondition)
            {
                // A check mark is shown when any bit of its condition is set in the mask.
                item.check.SetActive((item.condition & deliveryCondition_) != 0);
            }
        }

        #region 定義
        /****************************************/
        [Serializable]
        private class SimDeliveryDialogInfo
        {
            /// <summary>
            /// Each entry ties one condition flag to the button that turns it on or off and to the
            /// object shown while it is set.
            /// </summary>
            public SimPackageDeliveryCondition condition;
            public SimUIButton button;
            public GameObject check;
        }
        /****************************************/

        #endregion

        #region 生成時注入
        /*【生成時注入】*********************************************/
        //--------------------------------------
        [SerializeField]
        private SimDeliveryDialogInfo[] _buttonCondition;
        //--------------------------------------
        [SerializeField]
        private SimUIButton _buttonYES;
        //--------------------------------------
        [SerializeField]
        private SimUIButton _buttonNO;
        //--------------------------------------
        [SerializeField]
        private Animation _anime;
        //--------------------------------------
        /****************************************************************/
        #endregion
    }
}
