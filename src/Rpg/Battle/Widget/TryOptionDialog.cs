/*
 * Options popup, anchored top right on the dialog panel, whose two sliders edit the BGM and SE
 * master volumes.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg.Battle.Widget
{
    public class TryOptionDialog : ConfirmDialog
    {
        [SerializeField] UISlider bgmVolume;
        [SerializeField] UISlider seVolume;

        #region ポップアップ

        /// <summary>
        /// ポップアップを開く.
        /// </summary>
        public static TryOptionDialog Open()
        {
            var instance = Dialog.Open("TryOptionDialog", SysUIPanelId.Dialog, SysUIAnchorType.TopRight) as TryOptionDialog;
            if (instance != null)
            {
                //バーの設定.
                instance.Setup();

                //閉じるボタンの設定.
                instance.SetupHandler();
            }
            return instance;
        }

        #endregion

        /// <summary>
        /// セットアップ.
        /// </summary>
        private void Setup()
        {
            // Each slider is optional. Its handler writes the slider value straight into
            // SysAudioPlayer, and the slider is then set to the current volume so it opens showing
            // the live setting. EventDelegate.Set replaces earlier handlers rather than adding
            // one.
            if (bgmVolume != null)
            {
                EventDelegate.Set(bgmVolume.onChange, () => { SysAudioPlayer.BGMMasterVolume = bgmVolume.value; });
                bgmVolume.value = SysAudioPlayer.BGMMasterVolume;
            }
            if (seVolume != null)
            {
                EventDelegate.Set(seVolume.onChange, () => { SysAudioPlayer.SEMasterVolume = seVolume.value; });
                seVolume.value = SysAudioPlayer.SEMasterVolume;
            }
        }
    }
}
