/*
 * Loads and shows a simulation background as two 2D panel objects, a back one and a front one,
 * each built from a prefab whose path is formed from a SimBGType value. cmdCreate hands the same
 * arguments to the front and back commands. Each of those loads over repeated runs of its phase
 * switch, swaps the new object in and reapplies the stored visibility. Both objects are released
 * on cmdDestroy and when this component is destroyed.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimCtrlBG : SysCommandExecuter
	{
		/// ------------------------------		variables

		private	SysResourceRequest	resRequest_;
		private	GameObject	goBG_;
		private	GameObject	goBGFront_;

		private	UIPanel	panelFront_;
		private	UIPanel	panelBack_;

		private	bool isDisplay_;
		/// <summary>
		/// Last requested types. A request for the same type finishes at once without reloading,
		/// and None removes the object.
		/// </summary>
		private	SimBGType	bgType_;
		private	SimBGType	bgTypeFront_;

		/// ------------------------------		commands

		#region commands
		public	bool	isDisplay
		{
			get { return isDisplay_; }
			set
			{
				isDisplay_ = value;

				if(goBG_ != null)
				{
					goBG_.SetActive(isDisplay_);
				}

				if(goBGFront_ != null)
				{
					goBGFront_.SetActive(isDisplay_);
				}
			}
		}

		public	UIPanel	panelFront
		{
			get { return panelFront_; }
		}
		public	UIPanel	panelBack
		{
			get { return panelBack_; }
		}

		public	void	cmdCreate()
		{
			// Both commands read args[0], so front and back receive the same background type.
			SelfCommand(cmdCreateFront, args);
			SelfCommand(cmdCreateBack, args);

			Done();
		}

		public	void	cmdCreateFront()
		{
			switch(phase)
			{
			case 0:
				var bgTypeFront = (SimBGType)args[0];

				if(bgTypeFront_ == bgTypeFront)
				{
					Done();
					break;
				}

				bgTypeFront_ = bgTypeFront;

				if(bgTypeFront_ == SimBGType.None)
				{
					releaseFront_();

					Done();
					break;
				}

				resRequest_	= SysResourceLoader.Load(
					string.Format("Assets/DLC/Bg/Sim{0}.prefab",
						bgTypeFront_), SysResourceLoadType.Async);

				goto case 1;
			case 1:
				phase = 1;

				// While the load is pending the command ends this run without Done; phase 1 makes
				// the next run poll here rather than start another load.
				if(!resRequest_.isDone)
				{
					break;
				}

				// The old object is destroyed only once the new prefab is ready, so the previous
				// background stays up during the load.
				releaseFront_();
				goBGFront_ = SysUIPanelManager.Instantiate2d(
					SysUIPanelId.Main, SysUIAnchorType.Center, resRequest_.prefab);

				panelFront_ = goBGFront_.GetComponent<UIPanel>();

				goBGFront_.transform.SetLocalPositionZ(-3500);

				// The front panel is drawn at depth -1 and starts fully transparent, while the
				// back panel is set to full alpha.
				panelFront_.depth	=-1;
				panelFront_.alpha	= 0;

				// Reapplies the stored flag so the new object follows an isDisplay assigned before
				// it existed.
				isDisplay = isDisplay_;

				Done();
				break;
			}
		}
		public	void	cmdCreateBack()
		{
			switch(phase)
			{
			case 0:
				var bgType = (SimBGType)args[0];

				if(bgType_ == bgType)
				{
					Done();
					break;
				}

				bgType_ = bgType;

				if(bgType_ == SimBGType.None)
				{
					releaseBack_();

					Done();
					break;
				}

				resRequest_	= SysResourceLoader.Load(
					string.Format("Assets/DLC/Bg/Sim{0}.prefab",
						bgType_), SysResourceLoadType.Async);

				goto case 1;
			case 1:
				phase = 1;

				if(!resRequest_.isDone)
				{
					break;
				}

				releaseBack_();
				goBG_ = SysUIPanelManager.Instantiate2d(
					SysUIPanelId.Main, SysUIAnchorType.Center, resRequest_.prefab);

				panelBack_ = goBG_.GetComponent<UIPanel>();
				panelBack_.alpha	= 1;

				isDisplay = isDisplay_;

				Done();
				break;
			}
		}

		public	void	cmdDestroy()
		{
			releaseFront_();
			releaseBack_();
			Done();
		}
		#endregion

		/// ------------------------------		overrides

		#region overrideds SysCommandExecuter
		protected override void OnDestroy()
		{
			releaseFront_();
			releaseBack_();
		}
		#endregion

		/// ------------------------------		internals

		private	void	releaseFront_()
		{
			if(goBGFront_ != null)
			{
				Destroy(goBGFront_);
				goBGFront_ = null;
			}

			panelFront_ = null;
		}

		private	void	releaseBack_()
		{
			if(goBG_ != null)
			{
				Destroy(goBG_);
				goBG_ = null;
			}

			panelBack_ = null;
		}
	}
}
