/*
 * Opens the GvG option dialog at the top right of the Dialog panel. It binds the BGM and SE
 * sliders to the global master volumes and fills a scroll view with score items for the
 * regulations.
 */
using UnityEngine;

using Rpg.Battle.Data;
using Simulation;
using DRAROTEC;

namespace Rpg.Battle.Widget
{
	public class GvGOptionDialog : ConfirmDialog
	{
		[SerializeField] UISlider bgmVolume = null;
		[SerializeField] UISlider seVolume = null;
		[SerializeField] Transform scrollRoot = null;
		[SerializeField] SimUIScrollView scrollView = null;

		public static GvGOptionDialog Open(SimJsonGvGRegulationData[] regulations)
		{
			GvGOptionDialog dialog = Dialog.Open("GvGOptionDialog", DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.TopRight) as GvGOptionDialog;
			if (dialog != null)
			{
				dialog.Setup(regulations);
				dialog.SetupHandler();
			}
			return dialog;
		}

		//音量調整スクロールバー
		void Setup(SimJsonGvGRegulationData[] regulations)
		{
			if (bgmVolume != null)
			{
				// Each slider writes its value straight to its master volume on change and starts
				// at the stored volume; a missing slider is skipped.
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

			// The scroll view is anchored to scrollRoot only when AddScoreItems returns true.
			if (GvGScoreUtils.AddScoreItems(scrollView, regulations))
			{
				scrollView.SetAnchor(scrollRoot, SimUIScrollView.AnchorType.Normal);
			}
		}
	}
}
