/*
 * Shows recording settings as groups of buttons, one group per LobiSettingType, and reports
 * presses through onPress. Setup first clamps the stored useRecord and useMic flags to what the
 * device supports. It then marks, for each setting, which button is highlighted and whether the
 * group is enabled. Start numbers each button as group × 1000 + index and hooks its press event,
 * and onPressButton_ decodes that number, so button 0 of a group means true.
 */
using UnityEngine;
using DRAROTEC;
using System;

namespace Simulation
{
    public class SimUILobiSetting : MonoBehaviour
    {
        /// <summary>
        /// _buttons and _spriteButton are parallel arrays. A sprite entry may be null, in which
        /// case that button keeps its look.
        /// </summary>
        [Serializable]
        public class ButtonInfo
        {
            public SimUIButton[] _buttons;
            public UISprite[] _spriteButton;
        }

        /// <summary>
        /// Indexed by (int)LobiSettingType, so element order must follow the enum.
        /// </summary>
        [SerializeField]
        private ButtonInfo[] _buttonInfo;

        public event Action<LobiSettingType, bool> onPress;

        public void Setup()
        {
            // A stored useRecord of true is forced to false when recording is not supported.
            SimLobiSetting.useRecord = SimLobiSetting.useRecord && SysLobiRec.isSupported;
            SimLobiSetting.useMic = SimLobiSetting.useMic || Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat() ;

            setupButton(LobiSettingType.UseRecord, SimLobiSetting.useRecord, SysLobiRec.isSupported || Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat());
            setupButton(LobiSettingType.RecordQuest, SimLobiSetting.recordQuest, SysLobiRec.isSupported && SimLobiSetting.useRecord);
            setupButton(LobiSettingType.RecordGacha, SimLobiSetting.recordGacha, SysLobiRec.isSupported && SimLobiSetting.useRecord);
            setupButton(LobiSettingType.UseMic, SimLobiSetting.useMic, SysLobiRec.isSupported && SimLobiSetting.useRecord && !Kayac.Lobi.SDK.LobiRecBridge.ShouldUseRecAfterNougat());
            setupButton(LobiSettingType.UseWipe, SimLobiSetting.useWipe, SysLobiRec.isSupported && SimLobiSetting.useRecord && SysLobiRec.isWipeSupported);
            // Preview always passes true, so its button 0 is the highlighted one.
            setupButton(LobiSettingType.Preview, true, SysLobiRec.isSupported && SimLobiSetting.useRecord && SimLobiSetting.hasMovie);
        }

        private void setupButton(LobiSettingType type, bool value, bool enable)
        {
            int typeNo = (int)type;
            // A true value highlights button 0 and a false value highlights button 1.
            int idx = value ? 0 : 1;

            for (int i = 0; i < _buttonInfo[typeNo]._buttons.Length; ++i)
            {
                _buttonInfo[typeNo]._buttons[i].isEnable = enable;

                if (_buttonInfo[typeNo]._spriteButton[i] != null)
                {
                    // The selected button turns green at index 0 or red at index 1, and the others
                    // turn gray. For a false value, button 0 is gray and button 1 is red.
                    _buttonInfo[typeNo]._spriteButton[i].spriteName = i != idx ? "btn_option_notice_glay" :
                        i == 0 ? "btn_option_notice_green" : "btn_option_notice_red";
                }
            }
        }

        private void onPressButton_(int buttonNo)
        {
            // Button number 2001 decodes to type 2, index 1, so onPress receives false.
            int typeNo = buttonNo / 1000;
            int idx = buttonNo % 1000;

            if (onPress != null)
                onPress((LobiSettingType)typeNo, idx == 0);
        }

        private void Start()
        {
            for (int i = 0; i < _buttonInfo.Length; ++i)
            {
                for (int j = 0; j < _buttonInfo[i]._buttons.Length; ++j)
                {
                    // The encoding holds only while a group has fewer than 1000 buttons.
                    _buttonInfo[i]._buttons[j].buttonNo = i * 1000 + j;
                    _buttonInfo[i]._buttons[j].onPressOn += onPressButton_;
                }
            }
        }
    }
}
