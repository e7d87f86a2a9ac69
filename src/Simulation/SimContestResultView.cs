/*
 * Loads the contest result screen and its background prefab asynchronously, then places both on
 * the main UI panel. cmdCreate takes three phases across calls: start every load, poll until all
 * are done, then instantiate. It exposes the result component and the background's texture loader.
 * release_ destroys both objects and is shared by cmdRelease and OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 結果画面のリソースを持つ役割を担います
	/// </summary>
	public class SimContestResultView : SimPanelView
	{
		/// <summary>
		/// Paths are indexed by ResourceType, so their order must match the enum values.
		/// </summary>
		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Contest/Result/SimPVPResultContest.prefab",    		// 結果画面
			"Assets/Sim Assets/Interfaces/Prefabs/Result/SimBgResult.prefab",							// 結果背景
		};

		private enum ResourceType
		{
			contestResult   = 0,
			ResultBg        = 1,

			Num,
		}

		private SysResourceRequest[] requests_;

		private SimUIPVPResultContest contestResult_;
		public SimUIPVPResultContest contestResult { get { return contestResult_; } }

		private GameObject goResultBg_;
		private SimUITextureLoader texLoader_;
		public SimUITextureLoader texLoader { get { return texLoader_; } }

		/// <summary>
		/// データ生成要求
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
				{
					requests_ = new SysResourceRequest[(int)ResourceType.Num];

					for (int i = 0; i < (int)ResourceType.Num; ++i)
					{
						requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
					}
					++phase;
				}
				break;
				case 1:
				{
					for(int i = 0; i < (int)ResourceType.Num; ++i)
					{
						if(requests_[i].isDone == false)
						{
							return;
						}
					}
					// Instantiation happens on the call after every load reports done, not in the
					// same call.
					++phase;
				}
				break;
				case 2:
				{
					contestResult_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.contestResult].prefab).GetComponent<SimUIPVPResultContest>();

					goResultBg_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.ResultBg].prefab);
					// The texture loader is taken from the background object, so the background it
					// shows is set through texLoader.
					texLoader_ = goResultBg_.GetComponent<SimUITextureLoader>();

					Done();
				}
				break;
			}
		}

		public override void cmdRelease()
		{
			release_();
			Done();
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy ();
		}

		/// <summary>
		/// Null checks and nulling make a second call, such as OnDestroy after cmdRelease, do
		/// nothing.
		/// </summary>
		protected void release_()
		{
			if(contestResult_ != null)
			{
				GameObject.Destroy(contestResult_.gameObject);
				contestResult_ = null;
			}

			if(goResultBg_ != null)
			{
				GameObject.Destroy(goResultBg_);
				goResultBg_ = null;
			}
		}
	}
}
