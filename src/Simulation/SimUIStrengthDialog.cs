/*
 * Drives a strengthen confirmation dialog. Condition buttons toggle bits in a flag value and show
 * one check mark per set bit, YES and NO set isDone and isCancel, and an order button flips the
 * order label between two texts. Callers poll those flags. BeginAcceptButtonPress and
 * EndAcceptButtonPress must be called in pairs so each button keeps a single subscription.
 */
using UnityEngine;

namespace Simulation
{
/// <summary>
/// 強化ダイアログ.
/// </summary>
public class SimUIStrengthDialog : MonoBehaviour
{
  [SerializeField]
  private SimStrengthDialogInfo[]	_buttonCondition	= null;
  [SerializeField]
  private SimUIButton				_buttonYES			= null;
  [SerializeField]
  private SimUIButton				_buttonNO			= null;
  [SerializeField]
  private SimUIButton				_buttonOrder		= null;
  [SerializeField]
  private UILabel					_labelOrder			= null;
  [SerializeField]
  private Animation					_anime				= null;
  
  [SerializeField]
  private UILabel					_labelTitle			= null;
  
  [SerializeField]
  private UILabel					_labelDetail			= null;
  
  [SerializeField]
  private UILabel					_labelFrog			= null;
  
  /// <summary>
  /// Bit flags of the chosen conditions; 0 means none is chosen.
  /// </summary>
  private SimStrengthDialogCondition	strengthCondition_	= 0;
  private bool						isOrder_			= false;

	/// <summary>
	/// 強化条件
	/// </summary>
	public SimStrengthDialogCondition strengthCondition
  {
    get { return strengthCondition_; }
    // Setting the value also refreshes every check mark.
    set { strengthCondition_ = value; updateCondition_(); }
  }
  
	/// <summary>
	/// 強化する？
	/// </summary>
	public bool isDone
  {
    get; set;
  }
  
	/// <summary>
	/// 強化しない？
	/// </summary>
	public bool isCancel
  {
    get; set;
  }
  
  /// <summary>
  /// アニメーション
  /// </summary>
  public Animation anime
  {
    get { return _anime; }
  }
  
  /// <summary>
  /// 経験値並び順
  /// </summary>
  public bool isOrder
  {
    get { return isOrder_; }
    set { isOrder_ = value; updateOrder_(); }
  }
  
	/// <summary>
	/// ボタンを受けられるように.
	/// </summary>
	public void BeginAcceptButtonPress()
	{
    foreach(var item in _buttonCondition)
    {
      // Each button's number is its condition value, so OnPressCondition can cast it straight back
      // without a lookup.
      item.button.buttonNo	= (int)item.condition;
      item.button.onPressOn	+= OnPressCondition;
    }

    _buttonYES.onPressOn		+= OnPressYES;
    _buttonNO.onPressOn			+= OnPressNO;
    _buttonOrder.onPressOn		+= OnPressOrder;
    
    isDone					= false;
	}

	/// <summary>
	/// ボタンが受けられないようにする.
	/// </summary>
	public void EndAcceptButtonPress()
	{
    foreach(var item in _buttonCondition)
    {
      item.button.onPressOn	-= OnPressCondition;
    }
    
    _buttonYES.onPressOn		-= OnPressYES;
    _buttonNO.onPressOn			-= OnPressNO;
    _buttonOrder.onPressOn		-= OnPressOrder;
	}
  
  /// <summary>
  /// 名前を設定.
  /// </summary>
  public void SetName(string title, string name, string detail)
  {
    _labelTitle.text			= title;
    _labelDetail.text			= detail;
    _labelFrog.text				= name;
  }
  
  /// <summary>
  /// 強化条件が押されたら.
  /// </summary>
  private void OnPressCondition(int buttonNo)
  {
    SimStrengthDialogCondition cond = (SimStrengthDialogCondition)buttonNo;
    
    // Toggles the pressed bits: if none of them are set they are added, otherwise they are all
    // cleared. With bits 1 and 4 set, pressing 4 leaves only 1, and pressing 2 gives 1, 2 and 4.
    if((strengthCondition_ & cond) == 0)
    {
      strengthCondition_					|=  cond;
    }
    else
    {
      strengthCondition_					&= ~cond;
    }
    
    updateCondition_();
  }
  
  /// <summary>
  /// はい押された.
  /// </summary>
  private void OnPressYES(int buttonNo)
  {
    isDone									= true;
  }
  
  /// <summary>
  /// いいえ押された.
  /// </summary>
  private void OnPressNO(int buttonNo)
  {
    isCancel								= true;
  }
  
  /// <summary>
  /// 並び押された.
  /// </summary>
  private void OnPressOrder(int buttonNo)
  {
    // Goes through the isOrder setter so the label follows the new value.
    isOrder								= !isOrder_;
  }
  
  /// <summary>
  /// 状態更新.
  /// </summary>
  private void updateCondition_()
  {
    foreach(var item in _buttonCondition)
    {
      // A check mark shows when its condition shares any bit with the current flags.
      item.check.SetActive((item.condition & strengthCondition_) != 0);
    }
  }
  
  /// <summary>
  /// 状態更新.
  /// </summary>
  private void updateOrder_()
  {
    // Only the label text changes here; this class does no sorting itself.
    if(isOrder_)
    {
      _labelOrder.text						= DRAROTEC.SysTextData.GetText("equip_random_exp_up");
    }
    else
    {
      _labelOrder.text						= DRAROTEC.SysTextData.GetText("equip_random_exp_down");
    }
  }
  //------------------------------------------------------------.
  //	型.
  //------------------------------------------------------------.
	/// <summary>
  /// 強化条件情報.
	/// </summary>
  [System.Serializable]
  private class SimStrengthDialogInfo
  {
    /// <summary>
    /// Read by BeginAcceptButtonPress to number the button and by updateCondition_ to test the
    /// check mark.
    /// </summary>
    public SimStrengthDialogCondition	condition	= 0;
    public SimUIButton					button		= null;
    public GameObject					check		= null;
  }
}
}
