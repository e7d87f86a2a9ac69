/*
 * Shows a read-only list of a breed monster's skill level-up entries in a scrolling window. Setup
 * builds one cell per entry of the base data's skillLvup array and stacks them by copying the
 * spacing of two template cells. Start keeps the window at zero scale until Setup has finished. It
 * then plays the open animation and waits for OK or Escape. After the reverse animation it sets
 * isDone for the caller to poll. Each frame, Update turns off the cells that have scrolled out of
 * a fixed band, keeping only the first and last always on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using UnityEngine;

namespace Simulation {

public class SimUIMonsterSkillPossibilityWindow02 : MonoBehaviour {

	//----------------------------------------------
	// member
	//----------------------------------------------

	private bool setup_;

	private SimJsonBreedMonsterData breedData_;
	/// <summary>
	/// Base data looked up from the breed data; its skillLvup array decides how many cells exist
	/// and what each one shows.
	/// </summary>
	private SimJsonBreedMonsterBaseData baseData_;

	private SimUIMonsterSkillPossibility02[] skillPossibility_;

	//----------------------------------------------
	// accessor
	//----------------------------------------------

	public bool isDone { get; private set; }

	//----------------------------------------------
	// MonoBehaviour methods
	//----------------------------------------------

	public void Setup(SimJsonBreedMonsterData breedData) {
		breedData_ = breedData;
		// On null data this returns before setup_ is set, so the Start coroutine keeps the window
		// hidden at zero scale until a later Setup succeeds.
		if(!SysDebug.VerifyNotNull(breedData_)) {
			return;
		}

		baseData_ = SimBaseDataUtil.GetBaseData(breedData);
		var num = baseData_.skillLvup.Length;
		skillPossibility_ = new SimUIMonsterSkillPossibility02[num];

		var pos = _prefabCell.transform.localPosition;
		// Row spacing is the y distance between the two templates. For example, if the first is at
		// y=0 and the second at y=-80, then step is -80 and cells land at 0, -80, -160 and so on.
		var step = _prefabCell2.transform.localPosition.y - _prefabCell.transform.localPosition.y;
		// Both templates are hidden so that only the clones appear; each clone is switched on
		// explicitly below.
		_prefabCell.SetActive(false);
		_prefabCell2.SetActive(false);
		for(int index = 0; index < baseData_.skillLvup.Length; ++index) {
			skillPossibility_[index] = _prefabCell.InstantiateAsChild(_scrollView.transform, pos).GetComponent< SimUIMonsterSkillPossibility02 >();
			skillPossibility_[index].gameObject.SetActive(true);
			skillPossibility_[index].Setup(baseData_.skillLvup[index]);
			pos.y += step;
		}

		// Runs once here so that out-of-band cells are already off before the first Update.
		updateVisiblity_();

		_uiScrollView.ResetPosition(true);
		// Set last, because Start's wait loop keys on this flag and must not show the window
		// before the cells exist.
		setup_ = true;
	}

	[SerializeField] private GameObject _prefabCell;
	[SerializeField] private GameObject _prefabCell2;
	[SerializeField] private UIScrollView _scrollView;
	[SerializeField] private SimUIScrollView _uiScrollView;
	[SerializeField] private SimUIButton _buttonOK;
	[SerializeField] private Animation _animation;

	// update method

	void Update() {
		updateVisiblity_();
	}

	/// <summary>
	/// A cell's on-screen y is its local y plus the scroll view's local y. The cell stays active if
	/// it is the first or last cell, or if that sum lies in [-400, 200). For example, a cell at
	/// -500 with the scroll view at 150 gives -350 and stays on.
	/// </summary>
	private void updateVisiblity_() {
		// Null until Setup has run, so Update calls before then do nothing.
		if(skillPossibility_ == null) {
			return;
		}

		int num = skillPossibility_.Length;
		var baseY = _scrollView.transform.localPosition.y;
		for(int index = 0; index < num; ++index) {
			var ui = skillPossibility_[index];
			var visibleY = ui.transform.localPosition.y + baseY;
			ui.gameObject.SetActive(index == 0   ||            // visible top cell always
	                                index == num - 1 ||        // visible bottom cell always
	                                visibleY < 200 && visibleY >= -400      // visible between u - d
	                               );
		}
	}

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

			// Input is not wired until the open animation ends, so presses during it are ignored.
			while(aa.isPlaying) {
				yield return null;
			}
		}

		// wait for response
		int response = 0;
		// Clears the OK handler as soon as a response is recorded, so further presses cannot fire
		// it again.
		var removeCallback = new Action(
			() => {
				// interaction
				_buttonOK.onPressOn = null;
			});
		
		var addCallback = new Action(
			() => {
				// interaction
				_buttonOK.onPressOn      = (_) => { response = 1;                     removeCallback(); };
			});

		// set response
		response = 0;
		addCallback();
		while(response == 0) { // wait for selection end
			// Escape is treated the same as pressing OK.
			if(Input.GetKeyDown(KeyCode.Escape)) {
				response = 1;
				removeCallback();
			}
			yield return null;
		}

		switch(response) {
		case 1: { // OK
			// animation
			var aa = ActiveAnimation.Play(_animation, "common_window_01", AnimationOrTween.Direction.Reverse);
			while(aa.isPlaying) {
				yield return null;
			}

			// Set only after the close animation has finished, so a caller polling isDone sees the
			// window fully closed.
			isDone = true;

			yield break;
		}}

		// end
		yield break;
	}
}

} // namespace
