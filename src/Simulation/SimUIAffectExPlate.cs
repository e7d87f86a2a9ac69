/*
 * Fills a fixed, inspector-assigned set of plates from a gear's affect-ex info. Setup first hides
 * every plate button, then looks up the info for the base data. It shows one plate per data entry,
 * in order, each keeping its entry for later detail views. Entries beyond the number of plates are
 * dropped.
 */
using UnityEngine;
using System;


namespace Simulation
{
//---------------------------------------------------------------------------
// 神裂・心骸・絆 パネルコントローラ.
//---------------------------------------------------------------------------
public class SimUIAffectExPlate : MonoBehaviour
{
	//---------------------------------------------
	// プロパティ
	//---------------------------------------------
	public AffectExInfo[] affectInfos { get { return _affectInfos; } }
	public SimJsonGearAffectExInfo affectExInfo { get { return affectExInfo_; }}

	public void Setup(SimJsonGearBaseData baseData)
	{
		//ボタンの非表示
		foreach(AffectExInfo info in _affectInfos)
		{
			// All buttons are hidden first so that plates left from a previously shown gear do not
			// stay visible.
			info._button.gameObject.SetActive(false);
		}


		SimJsonGearAffectExInfo gearAffectEx = SimBaseDataUtil.GetGearAffectExInfo(baseData);

		// Stored even when null, so affectExInfo always reflects the most recent Setup call.
		affectExInfo_        = gearAffectEx;

		if (gearAffectEx == null) {
			return;
		}
		
		int index = 0;

		foreach (SimJsonGearAffectExInfoData affectExInfoData in gearAffectEx.datas) {
			Setup(affectExInfoData, index);
			index++;
		}
	}

	//神裂心骸絆の情報を更新
	public void Setup(SimJsonGearAffectExInfoData affectData, int index)
	{
		// Extra entries are ignored; for example, 4 entries with 3 plates show the first three
		// only.
		if (index >= _affectInfos.Length) {
			return;
		}

		//ボタン表示
		_affectInfos[index]._button.gameObject.SetActive(true);
		// The button number equals the plate index, so a press handler can read
		// _affectInfos[buttonNo]._infoData.
		_affectInfos[index]._button.buttonNo = index;
		//名前
		_affectInfos[index]._labelName.text  = affectData.title;
		//種類の表示
		_affectInfos[index]._labelTitle.text  = DRAROTEC.SysTextData.GetText("affect_ex" + affectData.type.ToString("D2"));

		_affectInfos[index]._infoData = affectData;
		
	}

	//詳細用の情報.
	[Serializable]
		public class AffectExInfo {
		//ボタン.
		public SimUIButton _button;
		//プレート名.
		public UILabel _labelName;
		//プレートタイトル(神裂等).
		public UILabel _labelTitle;
		//詳細情報.
		public SimJsonGearAffectExInfoData _infoData;
	}

	[SerializeField] private AffectExInfo[]       _affectInfos;

	private SimJsonGearAffectExInfo   affectExInfo_;
}
}
