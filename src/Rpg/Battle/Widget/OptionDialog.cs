/*
 * Opens the option dialog at the top right of the Dialog panel. It binds the BGM and SE sliders to
 * the global master volumes and hands the placeholder transforms to DropItemUtils to lay out drop
 * items.
 */
using UnityEngine;

using Simulation;
using DRAROTEC;

namespace Rpg.Battle.Widget
{
	public class OptionDialog : ConfirmDialog
	{
		[SerializeField] UISlider bgmVolume = null;
		[SerializeField] UISlider seVolume = null;
		[SerializeField] Transform[] placeHolders = null;

		public static OptionDialog Open()
		{
			OptionDialog dialog = Dialog.Open("OptionDialog", DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.TopRight) as OptionDialog;
			if (dialog != null)
			{
				dialog.Setup();
				dialog.SetupHandler();
			}
			return dialog;
		}

		//音量調整スクロールバー
		void Setup()
		{
			// Each slider writes to its master volume on change and starts at the stored value; a
			// missing slider is skipped.
			if (bgmVolume != null)
			{
				EventDelegate.Set(bgmVolume.onChange, delegate()
				{
					SysAudioPlayer.BGMMasterVolume = bgmVolume.value;
				});
				bgmVolume.value = SysAudioPlayer.BGMMasterVolume;
			}
			if (seVolume != null)
			{
				EventDelegate.Set(seVolume.onChange, delegate()
				{
					SysAudioPlayer.SEMasterVolume = seVolume.value;
				});
				seVolume.value = SysAudioPlayer.SEMasterVolume;
			}

			DropItemUtils.PlaceDropItems(placeHolders);
		}
	}
}
