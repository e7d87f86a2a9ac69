/*
 * Opens the PvP option dialog at the top right of the Dialog panel. It binds the BGM and SE
 * sliders to the master volumes and shows the rival quest's first three badge points and clear
 * times.
 */
using UnityEngine;

using Simulation;
using DRAROTEC;

namespace Rpg.Battle.Widget
{
	public class PvPOptionDialog : ConfirmDialog
	{
		[SerializeField] UISlider bgmVolume = null;
		[SerializeField] UISlider seVolume = null;
		[SerializeField] UILabel[] labelBadges = null;
		[SerializeField] UILabel[] labelTimes = null;

		public static PvPOptionDialog Open(SimJsonPvPRivalQuestData rivalQuestData)
		{
			PvPOptionDialog dialog = Dialog.Open("PvPOptionDialog", SysUIPanelId.Dialog, SysUIAnchorType.TopRight) as PvPOptionDialog;
			if (dialog != null)
			{
				dialog.Setup(rivalQuestData);
				dialog.SetupHandler();
			}
			return dialog;
		}

		//音量調整スクロールバー
		void Setup(SimJsonPvPRivalQuestData rivalQuestData)
		{
			// Each slider writes to its master volume on change and starts at the stored value.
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

			if (rivalQuestData != null)
			{
				// Labels are filled only when at least three entries exist. The label arrays are
				// indexed without checks, so each needs at least three elements.
				if (rivalQuestData.getPoint.Length >= 3)
				{
					labelBadges[0].text = rivalQuestData.getPoint[0].ToString();
					labelBadges[1].text = rivalQuestData.getPoint[1].ToString();
					labelBadges[2].text = rivalQuestData.getPoint[2].ToString();
				}
				if (rivalQuestData.clearTime.Length >= 3)
				{
					labelTimes[0].text = TimeToStr(rivalQuestData.clearTime[0]);
					labelTimes[1].text = TimeToStr(rivalQuestData.clearTime[1]);
					labelTimes[2].text = TimeToStr(rivalQuestData.clearTime[2]);
				}
			}
		}

		/// <summary>
		/// The overload is chosen by clearTime's element type; a string is shown unchanged.
		/// </summary>
		private string TimeToStr(string time)
		{
			return time;
		}
		private string TimeToStr(int time)
		{
			// Milliseconds to mm:ss:cc: 83456 gives sec 83 and mil 456, shown as 01:23:45. Minutes
			// above 99 take more digits.
			int sec = time / 1000;
			int mil = time % 1000;
			return string.Format("{0:D2}:{1:D2}:{2:D2}", sec / 60, sec % 60, mil / 10);
		}
	}
}
