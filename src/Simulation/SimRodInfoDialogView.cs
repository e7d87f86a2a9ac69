/*
 * Builds the body of the rod info dialog. cmdCreate phase 0 requests the rod skill window prefab,
 * and phase 1 polls until the load finishes. It then places the prefab as a centered dialog panel
 * and passes it the rod data. The panel is destroyed by release_ from either cmdRelease or
 * OnDestroy.
 */
using UnityEngine;
using System;


namespace Simulation
{
public class SimRodInfoDialogView : SimPanelView
{
	public SimRodInfoDialogView(SimJsonRodInfoData rodData)
	{
		rodData_ = rodData;
	}


	//---------------------------------------------
	// プロパティ
	//---------------------------------------------
	public SimUIDetailRodDialog rodDialog { get { return rodDialog_; } }


	public override void cmdCreate()
	{
		switch (phase)
		{
		case 0:
			// Indexed by ResourceType, so ResourceNames and the enum must stay in the same order
			// and count.
			requests_ = new DRAROTEC.SysResourceRequest[(Int32)ResourceType.Num];
			for (Int32 i = 0; i < (Int32)ResourceType.Num; i++)
			{
				requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i]);
			}
			phase++;
			break;
			
		case 1:
			for (Int32 i = 0; i < (Int32)ResourceType.Num; i++)
			{
				// Any load still pending ends this call; the phase is retried on the next call.
				if (!requests_[i].isDone) { return; }
			}
			rodDialog_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.SimRodSkillWindow].prefab).GetComponent<SimUIDetailRodDialog>();
			rodDialog_.Setup(rodData_);
			Done();
			break;
		}
	}

	public override void cmdRelease()
	{
		release_();
		Done();
	}


	//---------------------------------------------
	// 継承 / UnityScript FunctionEvent
	//---------------------------------------------
	protected override void OnDestroy()
	{
		release_();
		base.OnDestroy();
	}

	protected void release_()
	{
		// Guarded and nulled so that destroying twice through cmdRelease and then OnDestroy does
		// nothing the second time.
		if (rodDialog_ != null)
		{
			UnityEngine.Object.Destroy(rodDialog_.gameObject);
			rodDialog_ = null;
		}
	}


	//---------------------------------------------
	// 内部型
	//---------------------------------------------
	private enum ResourceType
	{
		SimRodSkillWindow,

		Num
	}


	//---------------------------------------------
	// リソース読み込み
	//---------------------------------------------
	private readonly String[] ResourceNames =
	{
		"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimRodSkillWindow.prefab",
	};

	private DRAROTEC.SysResourceRequest[] requests_;
	private SimUIDetailRodDialog rodDialog_;
	private SimJsonRodInfoData rodData_;
}
}
