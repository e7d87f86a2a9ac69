/*
 * A single-choice dialog over rows of buttons, each with a check mark. BeginAcceptButtonPress
 * numbers and subscribes the rows and checks the first one. Pressing a row moves the check to it.
 * OK turns the checked row into a result code and sets isDone; NG sets result to No and isCancel.
 * The caller polls these flags and then calls EndAcceptButtonPress to unsubscribe.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation {
/// <summary>
/// Result codes of the deck dialog. The buttons report Button1 and on, in order; None is no
/// choice.
/// </summary>
public class SimTrialDialogResult {
	public const int None = 0;
	public const int Button1 = 1;
	public const int Button2 = 2;
	public const int Button3 = 3;
	public const int No = 4;
}

public class SimUIMonsterTrialDeckDialog : MonoBehaviour {

	//----------------------------------------------
	// member
	//----------------------------------------------
	private bool setup_;
	/// <summary>
	/// Gates the Escape check in Update, so Escape does nothing outside a Begin/End pair.
	/// </summary>
	private bool isAccept_;
	private int result_;
	
	//----------------------------------------------
	// accessor
	//----------------------------------------------

	public int result {
		get { return result_; }
	}
	public bool isDone { get; private set; }
	public bool isOK { get; private set; }
	public bool isCancel { get; private set; }
    public Animation anime { get { return _animation; } }

	//----------------------------------------------
	// method
	//----------------------------------------------

	public void Setup() {
		setup_ = true;
	}
	
	public void BeginAcceptButtonPress() {
		isAccept_ = true;
		int num = 0;
		// Each button's number is its array index, so OnPressSort can look up its row; OnPressOK
		// reports it from Button1.
		foreach(SimTrialOnceInfo trial in _buttonSelect){
			trial.button.buttonNo = num;
			trial.button.onClick += OnPressSort;
			++num;
		}

		//OK
		_buttonOK.onClick += OnPressOK;
		//NG
		_buttonNG.onClick += OnPressCancel;

		// Pre-selects the first row, so OK finds a checked row from the start.
		OnPressSort( 0 );
		
		// Both flags are reset so the dialog can be reopened with another Begin.
		isDone = false;
		isCancel = false;
    }

    /// <summary>
    /// Removes exactly the handlers that Begin added; pair each Begin with one End, or a second
    /// Begin would stack duplicate handlers.
    /// </summary>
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
    /// Clears every check and then sets the pressed row's check, so at most one row is checked at a
    /// time.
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
				// For example, a checked third row (index 2) gives 2 + 1 = 3, that is Button3.
				result_ = trial.button.buttonNo + SimTrialDialogResult.Button1;
				break;
			}
		}

		// If no row were checked, result_ would keep its previous value while isDone is still set.
		isDone = true;
	}

    private void OnPressCancel(int buttonNo) {
		// Cancel sets isCancel, not isDone, so callers must poll both flags.
		isCancel = true;
		result_ = SimTrialDialogResult.No;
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
			// OnPressOK ignores its argument, so Escape confirms whichever row is currently
			// checked.
			OnPressOK(1);
		}
	}
}
}
