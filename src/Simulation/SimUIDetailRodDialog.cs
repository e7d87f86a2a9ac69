/*
 * Fills a rod effect dialog with name, description, icon and an optional count badge, and exposes
 * its OK button and opening animation.
 */
using DRAROTEC;using UnityEngine;

namespace Simulation{
public class SimUIDetailRodDialog:MonoBehaviour{
[SerializeField]
UILabel _labelName;
[SerializeField]
UILabel _labelDetail;
[SerializeField]
UISprite _spriteIcon;
[SerializeField]
SimUIButton _button;
[SerializeField]
Animation _animOpen;
[SerializeField]
UILabel _labelCount;
[SerializeField]
GameObject _goCount;
public SimUIDetailRodDialog(){}
public SimUIButton okButton{get{return _button;}set{_button=value;}}
public Animation animOpen{get{return _animOpen;}}
public void Setup(SimJsonRodInfoData rodData){
// A null rod leaves the dialog showing whatever it showed before.
if(rodData==null){
return;
}
_labelName.text=rodData.effectName;
_labelDetail.text=rodData.effectMessage;
// The icon id is padded to two digits, so 7 becomes "spr_skill_icon_07".
_spriteIcon.spriteName=string.Format("spr_skill_icon_{0:D2}",rodData.iconId);
// The count badge is shown only for a positive limit, and 0 or below hides it.
if(rodData.limitNum > 0){
_goCount.SetActive(true);
_labelCount.text=rodData.limitNum.ToString();
} else{
_goCount.SetActive(false);
}
}
}
}
