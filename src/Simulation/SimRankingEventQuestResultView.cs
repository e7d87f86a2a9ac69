/*
 * Loads the result root, result background and support cut-in prefabs asynchronously, instantiates
 * them on the main UI panel and exposes the components through read-only properties. cmdCreate is
 * a three-step machine on phase: issue the loads, wait until every request is done, then
 * instantiate. The cut-in starts inactive. release_, reached from cmdRelease or OnDestroy,
 * destroys the instances and empties the exposed icon and effect lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ランキングイベントリザルト画面ビュー
	/// </summary>
	public class SimRankingEventQuestResultView : SimPanelView
	{
		/// <summary>
		/// Enum order indexes both requests_ and ResourceNames, so entries must stay in the same
		/// order as the paths; Num sizes the request array.
		/// </summary>
		private enum ResourceType
		{
			ResultRoot,
			ResultBg,
			CutIn,
            Num
		}

		DRAROTEC.SysResourceRequest[]	requests_;

        private SimUIResultRoot resultRoot_;  // リザルト画面
        public SimUIResultRoot resultRoot { get { return resultRoot_; } }

        private GameObject goResultBg_;
        private SimUITextureLoader texLoader_;
        public SimUITextureLoader texLoader  { get { return texLoader_; } }

        private SimUISupportCutIn supportCutIn_;            // サポート演出CUTIN描画領域
        public SimUISupportCutIn supportCutIn           { get { return supportCutIn_; } }

        /// <summary>
        /// These lists start empty and nothing here adds to them; release_ only empties them and
        /// does not destroy the objects they refer to.
        /// </summary>
        private List<SimUICommonIcon> bonusIcons_ = new List<SimUICommonIcon>();
        public List<SimUICommonIcon> bonusIcons  { get { return bonusIcons_; } }

        private List<SimUICommonIcon> rewardIcons_ = new List<SimUICommonIcon>();
        public List<SimUICommonIcon> rewardIcons  { get { return rewardIcons_; } }

        private List<SimUIContinuationEff> bonusEffect_ = new List<SimUIContinuationEff>();
        public List<SimUIContinuationEff> bonusEffect  { get { return bonusEffect_; } }

        private List<SimUIContinuationEff> rewardEffect_ = new List<SimUIContinuationEff>();
        public List<SimUIContinuationEff> rewardEffect  { get { return rewardEffect_; } }

        private string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Result/SimResultRoot.prefab",                // リザルト
            "Assets/Sim Assets/Interfaces/Prefabs/Result/SimBgResult.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Result/SimSupportCutIn.prefab"
        };

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				{
					// リクエストを発行してリソースをロード.
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
					}
					phase++;
				}break;
			case 1:
				{
					// 読み込みが終わったかチェック.
					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						// An unfinished request returns early with phase unchanged, so the check
						// runs again on the next call.
						if (!requests_[i].isDone)
							return;
					}
					phase++;
				}break;
			case 2:
				{
					resultRoot_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.ResultRoot].prefab).GetComponent<SimUIResultRoot>();
					goResultBg_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.Center,		  requests_[(int)ResourceType.ResultBg].prefab);
					texLoader_  = goResultBg_.GetComponent<SimUITextureLoader>();
					supportCutIn_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.CutIn].prefab).GetComponent<SimUISupportCutIn>();
					// The cut-in is created hidden, so it stays out of view until something
					// activates it.
					supportCutIn_.gameObject.SetActive(false);

					Done(null);
				}break;
			}
		}


		public override void cmdRelease()
		{
			release_();
			Done(null);
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		protected void release_()
		{
			// The null checks plus nulling each field let release_ run twice, from cmdRelease and
			// then OnDestroy, without destroying anything again.
			if (resultRoot_ != null)
			{
				UnityEngine.Object.Destroy(resultRoot_.gameObject);
				resultRoot_ = null;
			}
			if (goResultBg_ != null)
			{
				UnityEngine.Object.Destroy(goResultBg_);
				goResultBg_ = null;
			}
			if(supportCutIn_ != null)
			{
				UnityEngine.Object.Destroy(supportCutIn_.gameObject);
				supportCutIn_ = null;
			}
			bonusIcons.Clear();
			rewardIcons_.Clear();
			bonusEffect_.Clear();
			rewardEffect_.Clear();
		}
	}
}
