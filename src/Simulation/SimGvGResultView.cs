/*
 * Loads the GvG result prefab and the shared result background asynchronously, then instantiates
 * both on the main UI panel and exposes the result component and the background's texture loader.
 * cmdCreate is a three-step machine on phase: issue the loads, wait for every request, then
 * instantiate. release_ tears the instances down from either cmdRelease or OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// GvGリザルト画面ビュー
	/// </summary>
	public class SimGvGResultView : SimPanelView
	{
		/// <summary>
		/// Values index both requests_ and ResourceNames, so the enum order must match the path
		/// order; Num is the count that sizes the request array.
		/// </summary>
		private enum ResourceType
		{
			gvgResult,
			ResultBg,
            Num
		}

		DRAROTEC.SysResourceRequest[]	requests_;

        private SimUIGvGResult gvgResult_;  // GvGリザルト画面
        public SimUIGvGResult gvgResult { get { return gvgResult_; } }

        private GameObject goResultBg_;
        private SimUITextureLoader texLoader_;
        public SimUITextureLoader texLoader  { get { return texLoader_; } }

        private List<SimUICommonIcon>	monsterIcon_ = new List<SimUICommonIcon>();
        /// <summary>アイコンリスト</summary>
        public List<SimUICommonIcon>	monsterIcon	{ get { return monsterIcon_; } }

        private string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Result/SimGVGResult.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Result/SimBgResult.prefab"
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
						// Any unfinished request returns without advancing phase, so this check
						// repeats until all loads are done.
						if (!requests_[i].isDone)
							return;
					}
					phase++;
				}break;
			case 2:
				{
					gvgResult_	= DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.gvgResult].prefab).GetComponent<SimUIGvGResult>();
					goResultBg_ = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.Center,		  requests_[(int)ResourceType.ResultBg].prefab);
					// The texture loader sits on the background instance; SimGvGResultWindow later
					// sets its filename to pick the backdrop.
					texLoader_  = goResultBg_.GetComponent<SimUITextureLoader>();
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

		/// <summary>
		/// The null checks and the nulling of each field make a second call, such as OnDestroy
		/// after cmdRelease, do nothing more than clear the icon list.
		/// </summary>
		protected void release_()
		{
			if (gvgResult_ != null)
			{
				UnityEngine.Object.Destroy(gvgResult_.gameObject);
                gvgResult_ = null;
			}
			if (goResultBg_ != null)
			{
				UnityEngine.Object.Destroy(goResultBg_);
				goResultBg_ = null;
			}
			monsterIcon_.Clear();
		}
	}
}
