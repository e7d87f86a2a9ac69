/*
 * Builds the body of the potential detail dialog. cmdCreate phase 0 starts loading the item-detail
 * prefab, and phase 1 polls until it is loaded. It then instantiates the prefab as a centered
 * dialog panel and fills it with the potential base record. cmdRelease and OnDestroy both destroy
 * the panel through release_.
 */
using UnityEngine;
using System;


namespace Simulation
{
public class SimPotentialDialogView : SimPanelView
{
	public SimPotentialDialogView(SimJsonGearPotentialBaseData baseData)
	{
		potentialBaseData_ = baseData;
	}


	//---------------------------------------------
	// プロパティ
	//---------------------------------------------
	public SimUIItemDetail itemDetail { get { return itemDetail_; } }


	public override void cmdCreate()
	{
		switch (phase)
		{
		case 0:
			// Sized by ResourceType.Num, so ResourceNames must list a path for each enum entry, in
			// enum order.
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
				// Returns while any request is still loading; the base re-calls the command, so
				// this phase repeats until all are done.
				if (!requests_[i].isDone) { return; }
			}
			itemDetail_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.SimItemDetail].prefab).GetComponent<SimUIItemDetail>();
			itemDetail_.Setup(potentialBaseData_);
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
		// The null check and the reset to null make a second call harmless when cmdRelease is
		// followed by OnDestroy.
		if (itemDetail_ != null)
		{
			UnityEngine.Object.Destroy(itemDetail_.gameObject);
			itemDetail_ = null;
		}
	}


	//---------------------------------------------
	// 内部型
	//---------------------------------------------
	private enum ResourceType
	{
		SimItemDetail,
		
		Num
	}


	//---------------------------------------------
	// リソース読み込み
	//---------------------------------------------
	private readonly String[] ResourceNames =
	{
		"Assets/Sim Assets/Interfaces/Prefabs/Item/SimItemDetail.prefab",
	};

	private DRAROTEC.SysResourceRequest[] requests_;
	private SimUIItemDetail itemDetail_;
	private SimJsonGearPotentialBaseData potentialBaseData_;
}
}
