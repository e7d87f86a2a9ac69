/*
 * Holds the tower quest precondition dialog's UI references and fills them from quest data. Setup
 * writes the tower name and tower requirement text. It shows the floor section only when the quest
 * has its own requirement text. The chosen button number is kept in result, and Update runs
 * whatever callback is assigned to onUpdate each frame.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
// SimTowerQuestPreconditionDialog ================================================
public class SimTowerQuestPreconditionDialog : MonoBehaviour
{
	private int result_ = 0;
	public System.Action onUpdate = null;

	public int result{
		get {
			return this.result_;
		}
	}

	[SerializeField]
	private SimUIScrollView _scrollView; // スクロール
	[SerializeField]
	private Animation _animeOpen; // ダイアログ開く
	[SerializeField]
	private SimUIButton _buttonClose; // ダイアログ閉じる
	[SerializeField]
	private UILabel _title;
	
	[SerializeField]
	private GameObject _tower;
	
	[SerializeField]
	private SimUIScrollView _towerScrollView;
	[SerializeField]
	private UILabel _towerLabel;
	[SerializeField]
	private UILabel _towerText;
	
	[SerializeField]
	private GameObject _floor;
	[SerializeField]
	private SimUIScrollView _floorScrollView;
	[SerializeField]
	private UILabel _floorLabel;
	[SerializeField]
	private UILabel _floorText;



	public Animation animeOpen {
		get {
			return _animeOpen;
		}
	}
	public SimUIScrollView scrollView {
		get {
			return _scrollView;
		}
	}
	public SimUIButton buttonClose {
		get {
			return _buttonClose;
		}
	}
	
	public void Setup(SimJsonTowerQuestData jsonData)
	{
		_title.text = SysTextData.GetText("tower_dialog_qualify_title",jsonData.towerName);
		this._towerLabel.text = string.Format("{0}",jsonData.towerName);
		this._towerText.text = string.Format("{0}",jsonData.qualify);
		// Scrolled back to the start after the new text is set.
		this._towerScrollView.ResetPosition(true);
		// A missing or empty quest requirement hides the floor block instead of leaving it blank.
		if (!jsonData.questData.qualify.IsNullOrEmpty())
		{
			this._floor.gameObject.SetActive(true);
			this._floorLabel.text = jsonData.title;
			this._floorText.text = jsonData.questData.qualify;
			this._floorScrollView.ResetPosition(true);
		}
		else
		{
			this._floor.gameObject.SetActive(false);

		}
		this.release_();
	}

	// ボタン
	public void BeginAcceptButtonPress() {
		// Pressing accept clears any earlier choice back to 0.
		this.result_ = 0;
	}
	public void EndAcceptButtonPress() {
	}

	protected void OnButtonPressOn(int buttonNo)
	{
		this.result_ = buttonNo;
	}

	// 破棄された時. ------------------------------------------
	private void OnDestroy() {
		this.release_();
	}

	private void release_() {
	}
	
	
	public void Update()
	{
		if (this.onUpdate != null)
		{
			this.onUpdate();
		}
	}

	/// <summary>
	/// Treats the Escape key as a press of button 1.
	/// </summary>
	private void OnUpdate()
	{
		// キーが押された
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			this.OnButtonPressOn(1);
		}
	}

}
} // namespace Simulation
