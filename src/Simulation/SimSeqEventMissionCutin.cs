/*
 * Plays the daily mission cut-in as a sequence. It loads the cut-in prefab, instantiates it
 * centered on the dialog panel, plays its animation and finishes when the animation stops. Dialog
 * raycast priority is pushed in the constructor and popped in OnDestroy, so it holds for the
 * sequence's whole lifetime.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimSeqEventMissionCutin : SysSequenceBase
	{
		// シーケンスで使用するリソース用
		private enum ResourceType
		{
			Cutin = 0,
			Num
		}

		/// <summary>
		/// One request per ResourceType entry. A new resource needs an enum value before Num and a
		/// path at the same index in ResourceNames.
		/// </summary>
		private SysResourceRequest[] requests_	= null;

		//------------------------------------------------------------------
		// ● UI要素
		//------------------------------------------------------------------
		private SimUIMissionCutIn missionCutIn_			= null;

		//------------------------------------------------------------------
		// ● 読み込みリソース名
		//------------------------------------------------------------------
		private string[] ResourceNames = new string[(int)ResourceType.Num]{
			"Assets/Sim Assets/Interfaces/Prefabs/DailyMission/SimMissionCutIn.prefab",
		};


		//------------------------------------------------------------------
		// ● 生成時
		//------------------------------------------------------------------
		public SimSeqEventMissionCutin() : base()
		{
			SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
		}
		
		
		//------------------------------------------------------------------
		// ● 実行
		//------------------------------------------------------------------
		protected override void cmdEntry()
		{
			switch (phase) {
				// 初期化
			case 0:
				phase = 0;
				
				// リソースリストに登録
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (var i = 0; i < (int)ResourceType.Num; ++i) {
					requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
				}
				
				phase++;
				break;
				
				// 待機
			case 1:
				// すべてのリソースが揃ったか判定
				for (var i = 0; i < (int)ResourceType.Num; ++i) {
					// Returns without advancing, so the check repeats on later calls until every
					// load is done.
					if (requests_[i].isDone == false) {
						return;
					}
				}
				missionCutIn_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Cutin].prefab).GetComponent<SimUIMissionCutIn>();
				missionCutIn_.gameObject.SetActive(true);
				missionCutIn_.cutInAnimation.Play();
				phase++;
				break;

			case 2:
				if (missionCutIn_.cutInAnimation.isPlaying) {
					break;
				}
				Done();
				break;
			}
		}
		
		//------------------------------------------------------------------
		// ● 破棄
		//------------------------------------------------------------------
		protected override void OnDestroy()
		{
			release_();
			
			base.OnDestroy();

			// Pops the priority pushed in the constructor, after the cut-in object has been
			// destroyed.
			SysUIPanelManager.PopRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
		}
		
		//------------------------------------------------------------------
		// ● 解放処理 
		//------------------------------------------------------------------
		protected void release_()
		{
			// UIパーツを解放
			if(missionCutIn_ != null) {
				GameObject.Destroy(missionCutIn_.gameObject);
				missionCutIn_ = null;
			}
		}
	}
}
