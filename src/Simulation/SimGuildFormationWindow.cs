/*
 * Drives the guild formation window: it fetches the formation list over HTTP, sorts it, builds
 * position summaries and hands both to SimGuildFormationView. cmdInput waits for either a
 * navigation result or a cell press. A press on an enabled cell starts cmdChangeFormation, which
 * runs two confirmation dialogs, sends the change request and rebuilds the view. formations_,
 * infos_ and the view's cells are shared across these commands, and button numbers index straight
 * into the view's cell list.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimGuildFormationWindow : SimWindowBase
	{
		public SimGuildFormationWindow ()
		{
		}
		
		public override SimViewBase OnInitialize ()
		{
			menuTitle = SysTextData.GetText ("title_guild_formation");
			bgType = SimGuildUtil.GetBGType ();
			
			httpRequest_ = new SimSeqHttpRequestGvGFormationList ();
			
			view_ = new SimGuildFormationView ();
			return view_;
		}
		
		public override void cmdCreate ()
		{
			switch (phase) {
			case 0:
				// Phase 0 keeps polling the request; on error it discards it and issues a new one,
				// staying in phase 0 to retry.
				if (!httpRequest_.request.isDone)
					break;
				
				if (httpRequest_.request.isError) {
					httpRequest_.Destroy ();
					httpRequest_ = new SimSeqHttpRequestGvGFormationList ();					

					break;
				}
				
				// Array.Sort works in place, so jsonData_.formation is this same sorted array and
				// the view's cells follow the sorted order.
				formations_ = sortFormations_ (httpRequest_.jsonResult.formation);
				
				jsonData_ = httpRequest_.jsonResult;
				httpRequest_ = null;
				
				infos_ = SimGuildFormationInfo.CreateInfo (jsonData_);				
				// Arguments go in the order SimGuildFormationView.cmdCreate reads them: formation
				// first, infos second.
				SelfCommand (base.cmdCreate, jsonData_.formation, infos_);
				
				phase++;

				break;
			case 1:
				// Buttons are disabled while the GvG status is open or judge, and for members who
				// are not leader, sub leader or tactist.
				enableButton_ = true;
				if (SimParamManager.jsonGuildHome.gvgStatus == GameDef.GVG_STATUS_OPEN || 
				    SimParamManager.jsonGuildHome.gvgStatus == GameDef.GVG_STATUS_JUDGE) {
					enableButton_ = false;
				}
				if (SimParamManager.jsonGuildHome.myPosition != GuildPositionDef.LEADER &&
				    SimParamManager.jsonGuildHome.myPosition != GuildPositionDef.SUB_LEADER &&
				    SimParamManager.jsonGuildHome.myPosition != GuildPositionDef.TACTIST) {
					enableButton_ = false;
				}
				int num = 0;
				foreach (var c in view_.cells) {
					c.button.buttonNo = num;
					c.button.isEnable = enableButton_;
				}
				Done ();
				
				break;
			}
		}
		
		public override void cmdShow ()
		{
			SimUIManager.ticker.Setup (10110);
			SelfCommand (base.cmdShow, args);
			Done ();
		}
		
		public override void cmdInput ()
		{
			
			switch (phase) {
			case 0:
				// Reset here because this case is also reached by goto from phase 101; handlers
				// are attached to the current cells, which cmdUpdateCell may have replaced.
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_ ();
				SimUIManager.BeginAcceptButtonPress ();
				
				phase++;
				break;
			case 1:
				// A click handler may have stored a request since the last poll, and that request
				// takes priority over any input result.
				if (cmdRequest_ != null)
					goto case 100;
				
				// inputResult_ may already be set by a long tap, in which case the UI manager is
				// not polled.
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null)
						break;
				}
				
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				
				Done (inputResult_);
				break;
			case 100:
				// Handlers are detached before waiting, so no second press can start another
				// request in the meantime.
				phase = 100;
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				WaitRequest (cmdRequest_);
				
				phase++;
				break;
				
			case 101:
				// Only a request that yields a SimWindowInputResult ends input; any other result
				// restarts from phase 0 and reattaches the handlers.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done (inputResult_);
					break;
				}
				goto case 0;
			}
		}
		
		private void cmdChangeFormation ()
		{
			// args[0] is the button number, an index into the view's cells as set by addCallback_.
			int buttonNo = (int)args [0];
			SimJsonGvGFormationData formation = view_.cells [buttonNo].formation;
			
			switch (phase) {
			case 0:
				phase = 0;
				
				// Raised here and lowered in phase 200, which every exit from this command passes
				// through.
				SysUIPanelManager.PushRaycastPriority (SysUILayerId.Dialog);
				dialog1_ = view_.ShowDialog1 ();
				dialog1_.Setup (formation, infos_);
				
				phase++;
				break;
			case 1:
				if (!dialog1_.isDone)
					break;
				
				if (!dialog1_.isOK)
					goto case 200;
				
				// The chosen target is kept because dialog1_ is destroyed before phase 100 needs
				// the target for the request.
				posotionTo_ = dialog1_.positionTo;
				
				UnityEngine.Object.Destroy (dialog1_.gameObject);
				dialog1_ = null;
				
				dialog2_ = view_.ShowDialog2 ();
				dialog2_.Setup (formation, posotionTo_, infos_);
				
				phase++;
				break;
			case 2:
				if (!dialog2_.isDone)
					break;
				
				if (!dialog2_.isOK)
					goto case 200;
				
				UnityEngine.Object.Destroy (dialog2_.gameObject);
				dialog2_ = null;
				
				goto case 100;
				
			case 100:
				phase = 100;
				
				WaitSequence (new SimSeqHttpRequestGvGChangeFormation { 
					userId = formation.userId,
					position = (int)posotionTo_
				});
				
				phase++;
				break;
			case 101:
				if (SimHttpUtil.IsFail (lastRequest)) {
					goto case 200;
				}
				var result = (SimJsonGvGChangeFormation)lastRequest.result;

				// The returned array is sorted in place, so the result.formation passed to the
				// view below is this same sorted array.
				formations_ = sortFormations_ (result.formation);

				// Only assigned counts are recounted; wave, limit and rates keep their values from
				// the first list.
				SimGuildFormationInfo.UpdateInfo (infos_, formations_);
				WaitCommand (view_, view_.cmdUpdateCell, result.formation, infos_);
				
				phase++;
				break;
			case 102:
				goto case 200;
				
			case 200:
				phase = 200;
				releaseDialog_ ();
				
				SysUIPanelManager.PopRaycastPriority (SysUILayerId.Dialog);
				Done ();
				
				break;
			}
		}
		
		/// <summary>
		/// Numbers each cell's buttons by list index and attaches handlers; it is paired with
		/// removeCallback_ so that += never attaches a handler twice to the same cell.
		/// </summary>
		private void addCallback_ ()
		{
			int num = 0;
			foreach (var c in view_.cells) {
				c.button.onClick += onClickButton;
				c.button.onClickDisable += onClickButtonDisable;
				c.button.buttonNo = num;
				
				c.buttonIcon.onLongTap += onLongTapIcon;
				c.buttonIcon.buttonNo = num;
				
				++num;
			}
		}
		
		private void removeCallback_ ()
		{
			foreach (var c in view_.cells) {
				c.button.onClick -= onClickButton;
				c.button.onClickDisable -= onClickButtonDisable;
				
				c.buttonIcon.onLongTap -= onLongTapIcon;
			}
		}
		
		private void onClickButton (int buttonNo)
		{
			cmdRequest_ = SelfCommandParallel (cmdChangeFormation, buttonNo);
		}
		
		private void onClickButtonDisable (int buttonNo)
		{
			if (SimParamManager.jsonGuildHome.gvgStatus == GameDef.GVG_STATUS_OPEN || 
			    SimParamManager.jsonGuildHome.gvgStatus == GameDef.GVG_STATUS_JUDGE) {
				// The first message is shown during the open or judge status; otherwise, under
				// cmdCreate's rules, the member's guild position is what disabled the button.
				cmdRequest_ = SimSeqMessageDialog.CreateConfirm (SysTextData.GetText ("formation_dialog_disable_1"), SysUIPanelId.Dialog).request;
			} else {
				cmdRequest_ = SimSeqMessageDialog.CreateConfirm (SysTextData.GetText ("formation_dialog_disable_2"), SysUIPanelId.Dialog).request;
			}
		}
		
		private void onLongTapIcon (int buttonNo)
		{
			// Setting inputResult_ ends cmdInput on its next poll with a request to open the breed
			// window for that cell's user.
			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimBreedTopWindow (view_.cells [buttonNo].formation.userId, true, false, true, true, true)
			};
		}
		
		private	SimJsonGvGFormationData[] sortFormations_ (SimJsonGvGFormationData[] formations)
		{
			// Orders by position descending, then by breed level descending. For p at position 0,
			// level 10 and q at position 2, level 5, the comparer returns 2 * 100000 - 5 = 199995,
			// so q comes first. Level only decides the order within one position while level gaps
			// stay under 100000.
			Array.Sort (formations, (p, q) => {
				return (q.position - p.position) * 100000 + (q.breed.level - p.breed.level);
			});
			
			return formations;
		}
		
		/// <summary>
		/// Destroys any dialog still open if the window goes away in the middle of a change.
		/// </summary>
		protected override void OnDestroy ()
		{
			releaseDialog_ ();
			
			base.OnDestroy ();
		}
		
		protected void releaseDialog_ ()
		{
			if (dialog1_ != null) {
				UnityEngine.Object.Destroy (dialog1_.gameObject);
				dialog1_ = null;
			}
			
			if (dialog2_ != null) {
				UnityEngine.Object.Destroy (dialog2_.gameObject);
				dialog2_ = null;
			}
		}
		
		
		private SimGuildMonsterPosition posotionTo_;
		
		private SimGuildFormationView view_;
		
		private SimWindowInputResult inputResult_;
		
		private SysCommandRequest cmdRequest_;
		
		private SimSeqHttpRequestGvGFormationList httpRequest_;
		private SimJsonGvGFormationList jsonData_;
		private SimGuildFormationInfo[] infos_;
		
		private SimUIGuildMonsterRoleChangeDialog01 dialog1_;
		private SimUIGuildMonsterRoleChangeDialog02 dialog2_;
		private SimJsonGvGFormationData[] formations_;
	
		private bool enableButton_;
	}
}
