/*
 * Lets the player choose which of a breed monster's skills are set, within its maxSkill limit.
 * Setup creates one toggle row per entry of breedData.skill and counts the checked rows. The Start
 * coroutine then loops: it arms every button, waits for one response, disarms them all, and
 * handles that response. Toggling re-counts the checks, and the detail button opens a skill
 * dialog. OK sends the checked skill ids to the server and, on success, writes the choices back
 * into the breed data and calls onChange. Cancel or Escape closes without saving. An OK press
 * while over the limit shows a confirm message instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using UnityEngine ;

namespace Simulation {

public class SimUIMonsterSkillSelect : MonoBehaviour {

	//----------------------------------------------
	// member
	//----------------------------------------------

	private bool setup_;

	private SimJsonBreedMonsterData breedData_;
	/// <summary>
	/// Built in Setup in the same order as breedData_.skill, so index i in both arrays is the same
	/// skill; the write-back after OK relies on this.
	/// </summary>
	private SimUIMonsterSkillSet[] skillSets_;

	private int numSkill_;
	private int maxSkill_;

	/// <summary>
	/// Called with the updated breed data only after the server has accepted the new skill set.
	/// </summary>
	private System.Action< SimJsonBreedMonsterData > onChange_;
	
	//----------------------------------------------
	// accessor
	//----------------------------------------------

	public bool isDone { get; private set; }

	//----------------------------------------------
	// MonoBehaviour methods
	//----------------------------------------------

	/// <summary>
	/// データ設定
	/// </summary>
	public void Setup(SimJsonBreedMonsterData breedData, System.Action< SimJsonBreedMonsterData > onChange) {
		breedData_ = breedData;
		onChange_ = onChange;
		// On null data, setup_ stays false and the window stays hidden at zero scale.
		if(!SysDebug.VerifyNotNull(breedData_)) {
			return;
		}

		// set data count == skill data count
		var num = breedData_.skill.Length;
		skillSets_ = new SimUIMonsterSkillSet[num];

		// select data
		_prefabCell.SetActive(false);
		for(int index = 0; index < breedData_.skill.Length; ++index) {
			skillSets_[index] = _prefabCell.InstantiateAsChild(_scrollView.transform).GetComponent< SimUIMonsterSkillSet >();
			skillSets_[index].gameObject.SetActive(true);
			skillSets_[index].Setup(breedData_.skill[index]);
			_uiScrollView.AddCell(skillSets_[index].GetComponent<SimUICell>());
		}

		_uiScrollView.ResetPosition(true);
		// Scrolling stays off until addCallback turns it on, so the list cannot move before input
		// is armed.
		_scrollView.enableScroll = false;

		updateCheck_();

		setup_ = true;
	}

	/// <summary>
	/// The count is read from the rows' checked sprites, not from the data, so it reflects unsaved
	/// toggles. For example, 3 checked rows with maxSkill 2 shows "3/2" and disables OK.
	/// </summary>
	public void updateCheck_() {
		numSkill_ = skillSets_.Count(p => p.check);
		maxSkill_ = breedData_.maxSkill;

		_labelSkillNum.text = numSkill_.ToString() + "/" +  maxSkill_.ToString();
		// While OK is disabled, a press is routed through onPressOnDisable to response 2, which
		// shows the skill-full message instead of saving.
		_buttonOK.isEnable = (numSkill_ <= maxSkill_);
	}

	// ui config

	[SerializeField] private GameObject _prefabCell;
	[SerializeField] private UIScrollView _scrollView;
	[SerializeField] private SimUIScrollView _uiScrollView;
	[SerializeField] private SimUIButton _buttonOK;
	[SerializeField] private SimUIButton _buttonCancel;
	[SerializeField] private UILabel _labelSkillNum;
	[SerializeField] private Animation _animation;

	//----------------------------------------------
	// coroutines
	//----------------------------------------------

	public IEnumerator Start() {
		// hide ui
		transform.localScale = Vector3.zero;

		// wait for setup
		while(!setup_) {
			yield return null;
		}

		// show ui
		transform.localScale = Vector3.one;

		{
			// play open animation
			var aa = ActiveAnimation.Play(_animation, "common_window_01", AnimationOrTween.Direction.Forward);

			while(aa.isPlaying) {
				yield return null;
			}
		}

		// wait for response
		int response = 0;
		int buttonNo = 0;
		// Every handler is cleared and scrolling is turned off as soon as any response is
		// recorded. The server request and the dialogs below therefore run with no other input
		// live, and the loop re-arms everything afterwards.
		var removeCallback = new Action(
			() => {
				// interaction
				_buttonOK.onPressOn       = null;
				_buttonOK.onPressOnDisable = null;
				_buttonCancel.onPressOn   = null;
				for(int index = 0; index < skillSets_.Length; ++index) {
					skillSets_[index].button.onClick = null;
					skillSets_[index].buttonDetail.onClick = null;
				}
				_scrollView.enableScroll = false;
			});
		
		var addCallback = new Action(
			() => {
				// interaction
				_buttonOK.onPressOn       = (_) => { response = 1;                     removeCallback(); };
				_buttonOK.onPressOnDisable       = (_) => { response = 2;                     removeCallback(); };
				_buttonCancel.onPressOn   = (_) => { response = 3;                     removeCallback(); };

				for(int index = 0; index < skillSets_.Length; ++index) {
					// A per-iteration copy of the index, so each lambda captures its own row
					// number rather than the shared loop variable.
					var no = index;
					skillSets_[no].button.onClick = (_) => { response = 4; buttonNo = no; removeCallback(); };
					skillSets_[no].buttonDetail.onClick = (_) => { response = 5; buttonNo = no; removeCallback(); };	
				}
				_scrollView.enableScroll = true;
			});

		// Each pass handles exactly one response; cases that break fall back here and re-arm all
		// input.
		for(;;) {
			// set response
			response = 0;
			addCallback();
			while(response == 0) { // wait for selection end
				if(Input.GetKeyDown(KeyCode.Escape)) {
					response = 3;
					removeCallback();
				}
				yield return null;
			}

			switch(response) {
			case 1: { // OK
				// skill setting
				var request = new SimSeqHttpRequestMonsterSkillSet() { breedId = breedData_.id, skillId = string.Join(",", skillSets_.Where(p => p.check).Select(p => p.skillData.id.ToString()).ToArray()) };
				while(!request.request.isDone) {
					yield return null;
				}

				// error
				if(request.resCode != 0) { // error handling
					break;
				}

				// update memory
				for(int index = 0; index < skillSets_.Length; ++index) {
					// Local data is updated only after the server has accepted the change.
					breedData_.skill[index].set = skillSets_[index].check;
				}

				if(onChange_ != null) {
					onChange_(breedData_);
				}
				
				// The close animation finishes before isDone is set.
				yield return StartCoroutine(CloseDialog());
				
				isDone = true;
					
				yield break;
			}
			case 2: { // NG
				// check the number of the set
				var msg = SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("breed_dialog_skill_full"), SysUIPanelId.System);
				while(!msg.request.isDone) {
					yield return null;
				}

				break;
			}
			case 3: { // cancel
				yield return StartCoroutine(CloseDialog());
				
				isDone = true;
					
				yield break;
			}
			case 4: { // check switch
				// Toggles only the UI check; breedData_ is not changed until OK succeeds.
				skillSets_[buttonNo].check = !skillSets_[buttonNo].check;
				updateCheck_();

				break; }

			case 5: { // info
				var dialog = new SimMonsterSkillDetailDialog(skillSets_[buttonNo].skillData, SysUIPanelId.System);
				while(!dialog.request.isDone) {
					yield return null;
				}

				break;
			}
			default: {
				yield break;
			}}
		}
	}

	IEnumerator CloseDialog() {
		// play close animation
		ActiveAnimation aa = ActiveAnimation.Play(_animation, "common_window_01", AnimationOrTween.Direction.Reverse);
		while(aa.isPlaying) {
			yield return null;
		}
	}
}

}
