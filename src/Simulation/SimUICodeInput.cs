/*
 * Holds the code entry field and OK button wired in the editor. On Start it hooks the field's
 * change event so that each edit is fitted to its label by SimTextUtil.JustFit.
 */
using UnityEngine;

namespace Simulation {
public class SimUICodeInput : MonoBehaviour {
  [SerializeField]
  private UIInput _codeInput;
  public UIInput codeInput{get{return _codeInput;} set{_codeInput = value;} }
  
  [SerializeField]
  private SimUIButton _okButton;
  public SimUIButton okButton{get{return _okButton;} set{_okButton = value;} }
  
  
  /** 初期化. */
  public void Start(){
    // Inputにて入力された文字列が、UILabelで入りきらない場合に切り取る.
    if(_codeInput != null){
      _codeInput.onChange.Add(new EventDelegate(
        () => SimTextUtil.JustFit(_codeInput)
      ));
    }
  }
}
}
