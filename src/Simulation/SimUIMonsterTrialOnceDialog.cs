/*
 * A single-choice dialog whose result is the index of the checked row button. The result starts
 * from the position given to Setup. BeginAcceptButtonPress numbers and subscribes the rows and
 * checks the row at the current result. OK stores the checked row's index and sets isDone; NG
 * stores No and sets isCancel. EndAcceptButtonPress removes the handlers again.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation {
public class SimTrialPositionDialogResult {
	public const int Soldier = 0;
	public const int Guard = 1;
	public const int General = 2;
	public const int No = 3;
}

public class SimUIMonsterTrialOnceDialog : MonoBehaviour {

	//----------------------------------------------
	// member
	//----------------------------------------------
	private bool setup_;
	private bool isAccept_;
	private int result_;
	
	//----------------------------------------------
	// accessor
	//----------------------------------------------

	public int result {
		get { return result_; }
	}
	public bool isDone { get; private set; }
	public bool isCancel { get; private set; }
    public Animation anime { get { return _animation; } }

	//----------------------------------------------
	// method
	//----------------------------------------------

	public void Setup(int position) { //初期値の設定が可能
		// The preset position becomes the initially checked row when input begins.
		result_ = position;
		setup_ = true;
	}

	public void BeginAcceptButtonPress() {
		isAccept_ = true;
		int num = 0;
		foreach(SimTrialOnceInfo trial in _buttonSelect){
			trial.button.buttonNo = num;
			trial.button.onClick += OnPressSort;
			++num;
		}

		//OK
		_buttonOK.onClick += OnPressOK;
		//NG
		_buttonNG.onClick += OnPressCancel;

		// A negative preset falls back to the first row; for example, -1 selects row 0.
		if(result_ < 0) {
			result_ = 0;
		}
		// Pre-selects the preset row, so OK finds a checked row from the start.
		OnPressSort( result_ );
		
		isDone = false;
		isCancel = false;
    }

    public void EndAcceptButtonPress() {
		isAccept_ = false;
   
		foreach(SimTrialOnceInfo trial in _buttonSelect){
			trial.button.onClick -= OnPressSort;
		}

		//OK
		_buttonOK.onClick -= OnPressOK;
		//NG
		_buttonNG.onClick -= OnPressCancel;

	}

    /// <summary>
    /// Clears every check and then sets the chosen row's check, keeping a single selection.
    /// </summary>
    private void OnPressSort(int buttonNo) {
		foreach(SimTrialOnceInfo trial in _buttonSelect){
			trial.check.SetActive(false);
		}

		if(_buttonSelect[buttonNo] != null){
			_buttonSelect[buttonNo].check.SetActive(true);
		}
	}

    private void OnPressOK(int buttonNo) {
		//選択中のタイプ情報
		foreach(SimTrialOnceInfo trial in _buttonSelect){
			if(trial.check.activeSelf){
				// Unlike the deck dialog, no offset is added; for example, a checked second row
				// stores 1.
				result_ = trial.button.buttonNo;
				break;
			}
		}

		isDone = true;
	}

    private void OnPressCancel(int buttonNo) {
		isCancel = true;
		// Cancel writes No (3) and raises isCancel instead of isDone.
		result_ = SimTrialPositionDialogResult.No;
	}

	//----------------------------------------------
	// MonoBehaviour
	//----------------------------------------------

	[System.Serializable]
	private class SimTrialOnceInfo{
		public SimUIButton button;
		public GameObject check;
	}

	[SerializeField] private SimTrialOnceInfo[] _buttonSelect;
	[SerializeField] private SimUIButton _buttonOK;
	[SerializeField] private SimUIButton _buttonNG;
	[SerializeField] private Animation _animation;
	
	void Start(){
	}

	void Update(){
		if(!isAccept_) {
			return;
		}
	
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// The argument is ignored by OnPressOK, so Escape confirms the current selection.
			OnPressOK(1);
		}
	}
}
}
