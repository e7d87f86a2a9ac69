/*
 * Loads the profile comment prefab asynchronously, instantiates it into this view's panel, and
 * exposes its SimOptionProfileComment component so a window can fill it from a profile's JSON
 * result and read edits back. cmdCreate steps through phases: start the loads, wait for every
 * request, instantiate, then finish. Setup needs that instantiate step to have run, since
 * profileComment_ is null before it.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimOptionProfileCommentView : SimPanelView
	{
		private enum ResourceType
		{
			Comment,
			/// <summary>
			/// Num is not a resource but the entry count; it sizes requests_ and bounds the loops.
			/// </summary>
			Num
		}

		private SysResourceRequest[] requests_;

		/// <summary>
		/// Indexed by ResourceType, so each enum entry before Num needs a path here in the same
		/// order.
		/// </summary>
		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionProfileComment.prefab"
		};

		private GameObject goOptionProfile_;

		private SimOptionProfileComment profileComment_;

		public SimOptionProfileCommentView()
		{
		}

		public SimOptionProfileComment profileComment
		{
			get { return profileComment_; }
		}

		public void Setup(SimSeqHttpRequestProfile profile)
		{
			profileComment_.Setup(profile.jsonResult);
		}

		//----------------------------------------------------------------
		// CommandExecuter.

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 000:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; i++)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				phase++;
				break;
			case 001:
				for (int i = 0; i < (int)ResourceType.Num; i++)
				{
					// Returns without advancing phase while any load is still pending.
					if (!requests_[i].isDone) return;
				}

				goOptionProfile_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Comment].prefab);
			
				// The comment component is looked up on the instantiated root object itself.
				profileComment_ = goOptionProfile_.GetComponent<SimOptionProfileComment>();

				phase++;
				break;
			case 002:
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, args);
			Done();
		}

		public override void cmdRelease()
		{
			release_();
			Done();
		}

		//----------------------------------------------------------------
		// MonoBehaviour.

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// Shared by cmdRelease and OnDestroy; each field is nulled after its destroy so a later
		/// call skips it.
		/// </summary>
		protected void release_()
		{
			if(goOptionProfile_ != null)
			{
				UnityEngine.Object.Destroy(goOptionProfile_);
				goOptionProfile_ = null;
			}
			if(profileComment_ != null)
			{
				UnityEngine.Object.Destroy(profileComment_.gameObject);
				profileComment_ = null;
			}
		}
	}
} // namespace Simulation
