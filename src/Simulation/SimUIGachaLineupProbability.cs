/*
 * Fills a gacha's probability panel. It chooses one of two rate plates by whether the rate table
 * has a non-zero fourth entry, writes each rate as a two-decimal percentage, and shows the normal
 * or rate-up variant. It then chooses one of two button sets, hides the other set's buttons, and
 * exposes the chosen buttons through buttonSingle and buttonMulti for the caller to hook up. Box
 * gachas go through SetupForBox, which uses the same plate logic but always the first button set
 * with one label and no count.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimUIGachaLineupProbability : MonoBehaviour {
	/// <summary>
	/// Widgets of one rate plate. The length of _labelRateNormal drives the loops, so
	/// _labelRatePrev must be at least as long and the rate table must hold at least that many
	/// entries.
	/// </summary>
	[Serializable]
	public class PlateInfo
	{
		[SerializeField]
		public GameObject _goRoot;
		[SerializeField]
		public UILabel[] _labelRateNormal;
		[SerializeField]
		public UILabel[] _labelRatePrev;
		[SerializeField]
		public UILabel[] _labelRateNext;
		[SerializeField]
		public GameObject _goNormal;
		[SerializeField]
		public GameObject _goUp;
	}
	
	/// <summary>
	/// One button layout. A slot may be left null, and the code checks for that before hiding it.
	/// </summary>
	[Serializable]
	public class ButtonInfo
	{
		[SerializeField]
		public UILabel _labelSingle;
		[SerializeField]
		public SimUIButton _buttonSingle;
		[SerializeField]
		public UILabel _labelMulti;
		[SerializeField]
		public SimUIButton _buttonMulti;
	}
	
	[SerializeField]
	private PlateInfo[] _plateInfos;
	[SerializeField]
	private ButtonInfo[] _buttonInfos;
	
	/// <summary>
	/// Each Setup call assigns only the buttons its layout uses. The other one keeps its previous
	/// value, which is null before any call.
	/// </summary>
	private SimUIButton buttonSingle_;
	private SimUIButton buttonMulti_;
	
	//--------------------
	//  Public Methods
	//--------------------
	public SimUIButton buttonSingle
	{
		get
		{
			return buttonSingle_;
		}
	}
	
	public SimUIButton buttonMulti
	{
		get
		{
			return buttonMulti_;
		}
	}
	
	public void Setup(SimJsonGachaData gachaData)
	{
		// Box gachas take a separate path and skip the button logic below.
		if (gachaData.isBox) {
			SetupForBox(gachaData);
			return;
		}

		PlateInfo plateInfo;
		// Short-circuit evaluation means rate[3] is read only when it exists; e.g. {70,25,5} picks
		// plate 0 and {60,30,8,2} picks plate 1.
		if (gachaData.rate.Length <= 3 || gachaData.rate[3] == 0) {
			// ☆３以上がない
			plateInfo = _plateInfos[0];
			_plateInfos[0]._goRoot.SetActive(true);
			_plateInfos[1]._goRoot.SetActive(false);
		}
		else {
			// ☆３以上がある
			plateInfo = _plateInfos[1];
			_plateInfos[0]._goRoot.SetActive(false);
			_plateInfos[1]._goRoot.SetActive(true);

		}
		plateInfo._goNormal.SetActive(!gachaData.isRateUp);
		plateInfo._goUp.SetActive(gachaData.isRateUp);
		
		// The Prev and Normal labels get the same text; e.g. 2.5 becomes "2.50%".
		for (int i=0; i<plateInfo._labelRateNormal.Length; ++i) {
			string text = "{0:F2}%".FormatString(gachaData.rate[i]);
			UILabel label0 = plateInfo._labelRatePrev[i];
			UILabel label1 = plateInfo._labelRateNormal[i];
			label0.text = text;
			label1.text = text;
		}
		// The Next labels are written only for rate-up gachas, from rateUp with the same indexing.
		if (gachaData.isRateUp) {
			for (int i=0; i<plateInfo._labelRateNext.Length; ++i) {
				string text = "{0:F2}%".FormatString(gachaData.rateUp[i]);
				UILabel label = plateInfo._labelRateNext[i];
				label.text = text;
			}
		}
		
		UILabel labelSingle = null;
		UILabel labelMulti = null;
		ButtonInfo setupButtonInfo;
		ButtonInfo nonSetupButtonInfo;
		// When both kinds are offered, the second set holds separate single and multi buttons.
		// Otherwise the first set's single slot carries whichever kind is enabled.
		if (gachaData.isMulti && gachaData.isSingle) {
			setupButtonInfo = _buttonInfos[1];
			nonSetupButtonInfo = _buttonInfos[0];
			
			labelSingle = setupButtonInfo._labelSingle;
			labelMulti = setupButtonInfo._labelMulti;
			
			buttonSingle_ = setupButtonInfo._buttonSingle;
			buttonMulti_ = setupButtonInfo._buttonMulti;
		}
		else {
			setupButtonInfo = _buttonInfos[0];
			nonSetupButtonInfo = _buttonInfos[1];
			
			if (gachaData.isSingle) {
				// シングルガチャのみ
				labelSingle = setupButtonInfo._labelSingle;
				
				buttonSingle_ = setupButtonInfo._buttonSingle;
			}
			else {
				// マルチガチャのみ
				labelMulti = setupButtonInfo._labelSingle;
				
				buttonMulti_ = setupButtonInfo._buttonSingle;
			}
		}
		
		// Null checks, because a set may lack one of its buttons.
		if (nonSetupButtonInfo._buttonSingle != null) {
			nonSetupButtonInfo._buttonSingle.isDisplay = false;
		}
		if (nonSetupButtonInfo._buttonMulti != null) {
			nonSetupButtonInfo._buttonMulti.isDisplay = false;
		}
		
		if (labelSingle != null) {
			// Probability heading, then the times text with a count of 1.
			labelSingle.text = SysTextData.GetText("gacha_probability") + "\n" + SysTextData.GetText("common_times", 1);

		}
		
		if (labelMulti != null) {
			// Free gachas use the "common_times" template and others use "common_times2", each
			// filled with multiNum.
			labelMulti.text = SysTextData.GetText("gacha_probability") + "\n" + SysTextData.GetText(gachaData.isFree ? "common_times" : "common_times2", gachaData.multiNum);
		}
	}

	/// <summary>
	/// Same plate and rate handling as Setup, but always uses the first button set with only its
	/// single button.
	/// </summary>
	private void SetupForBox(SimJsonGachaData gachaData)
	{
		PlateInfo plateInfo;
		if (gachaData.rate.Length <= 3 || gachaData.rate[3] == 0) {
			// ☆３以上がない
			plateInfo = _plateInfos[0];
			_plateInfos[0]._goRoot.SetActive(true);
			_plateInfos[1]._goRoot.SetActive(false);
		}
		else {
			// ☆３以上がある
			plateInfo = _plateInfos[1];
			_plateInfos[0]._goRoot.SetActive(false);
			_plateInfos[1]._goRoot.SetActive(true);

		}
		plateInfo._goNormal.SetActive(!gachaData.isRateUp);
		plateInfo._goUp.SetActive(gachaData.isRateUp);
		
		for (int i=0; i<plateInfo._labelRateNormal.Length; ++i) {
			string text = "{0:F2}%".FormatString(gachaData.rate[i]);
			UILabel label0 = plateInfo._labelRatePrev[i];
			UILabel label1 = plateInfo._labelRateNormal[i];
			label0.text = text;
			label1.text = text;
		}
		if (gachaData.isRateUp) {
			for (int i=0; i<plateInfo._labelRateNext.Length; ++i) {
				string text = "{0:F2}%".FormatString(gachaData.rateUp[i]);
				UILabel label = plateInfo._labelRateNext[i];
				label.text = text;
			}
		}
		
		UILabel labelSingle = null;
		UILabel labelMulti = null;
		ButtonInfo setupButtonInfo = _buttonInfos[0];
		ButtonInfo nonSetupButtonInfo = _buttonInfos[1];
		
		labelSingle = setupButtonInfo._labelSingle;
		
		buttonSingle_ = setupButtonInfo._buttonSingle;
		if (nonSetupButtonInfo._buttonSingle != null) {
			nonSetupButtonInfo._buttonSingle.isDisplay = false;
		}
		if (nonSetupButtonInfo._buttonMulti != null) {
			nonSetupButtonInfo._buttonMulti.isDisplay = false;
		}
		
		labelSingle = setupButtonInfo._labelSingle;
		
		buttonSingle_ = setupButtonInfo._buttonSingle;
		// The box label shows only the heading, with no draw count.
		labelSingle.text = SysTextData.GetText("gacha_probability");
	}
}
}
