/*
 * Shows one full orb slot row with name, rarity message, slot sprite, pooled orb icon and several
 * action buttons. Setup shows an equipped orb with only its detail button, SetupEmptySlot shows a
 * bare slot with every button hidden, and SetupInvalidSlot darkens the row. The two slot methods
 * and OnDestroy return the icon to the pool.
 */
using DRAROTEC;using UnityEngine;

namespace Simulation{
public class SimUIDetailOrbPlate:MonoBehaviour{
SimUIOrbIcon orbIcon_;
[SerializeField]
UILabel _labelName;
[SerializeField]
UILabel _labelMessage;
[SerializeField]
UILabel _labelButton;
[SerializeField]
Transform _rootOrbIcon;
[SerializeField]
SimUIButton _buttonEquip;
[SerializeField]
SimUIButton _buttonRemove;
[SerializeField]
SimUIButton _buttonDetail;
[SerializeField]
SimUIButton _buttonStrength;
[SerializeField]
SimUIButton _buttonOrbEdit;
[SerializeField]
SimUIButton _buttonOrbGrow;
[SerializeField]
SimUIButton _buttonEvolve;
[SerializeField]
UISprite _spriteDark;
[SerializeField]
UISprite _spriteOrbSlot;
[SerializeField]
UILabel _labelOrbRank;
public SimUIDetailOrbPlate(){}
public SimUIOrbIcon orbIcon{get{return orbIcon_;}}
public string textName{get{return _labelName.text;}set{_labelName.text=value;}}
public string textMessage{get{return _labelMessage.text;}set{_labelMessage.text=value;}}
public SimUIButton buttonEquip{get{return _buttonEquip;}}
public SimUIButton buttonRemove{get{return _buttonRemove;}}
public SimUIButton buttonDetail{get{return _buttonDetail;}}
public SimUIButton buttonStrength{get{return _buttonStrength;}}
public SimUIButton buttonOrbEdit{get{return _buttonOrbEdit;}}
public SimUIButton buttonOrbGrow{get{return _buttonOrbGrow;}}
public SimUIButton buttonEvolve{get{return _buttonEvolve;}}
public string textButton{get{return _labelButton.text;}set{_labelButton.text=value;}}
public string textOrbRank{get{return _labelOrbRank.text;}set{_labelOrbRank.text=value;}}
/// <summary>
/// Does nothing beyond creating the icon when orbData is null. The equip and remove buttons and the
/// star label are left as they were.
/// </summary>
public void Setup(SimJsonOrbData orbData,int rarity,bool isExtraSlot){
if(orbIcon_==null)orbIcon_=SimObjectPool.CreateOrbIcon(_rootOrbIcon);
if(orbData!=null){
// The displayed name comes from the base data that belongs to the orb, not from the orb itself.
SimJsonOrbBaseData baseData=SimBaseDataUtil.GetBaseData(orbData);
textName=baseData.name;
if(rarity>0){
// The rarity is passed as text into the localized rarity message, and a rarity of 0 or below
// leaves the message empty.
textMessage=SysTextData.GetText("equip_orb_equip_star_rarity",rarity.ToString());
}else{
textMessage=string.Empty;
}
_spriteDark.gameObject.SetActive(false);
// Only extra slots show the rarity sprite, for example "spr_orb_slot_l_2" for rarity 2.
if(isExtraSlot){
_spriteOrbSlot.spriteName="spr_orb_slot_l_"+rarity.ToString();
} 
_spriteOrbSlot.gameObject.SetActive(true);
_buttonDetail.gameObject.SetActive(true);
_buttonStrength.gameObject.SetActive(false);
_buttonOrbEdit.gameObject.SetActive(false);
_buttonOrbGrow.gameObject.SetActive(false);
_buttonEvolve.gameObject.SetActive(false);
orbIcon_.Setup(orbData);
orbIcon_.showLevel=true;
orbIcon_.showType=false;
orbIcon_.showPossession=false;
}
}
/// <summary>
/// Hides every button except equip, which is left as it was. Rarity 2 gives the rarity message, the
/// label "★2" and the sprite "spr_orb_slot_l_2". Rarity 0 clears both texts and turns the "_0"
/// sprite red when needColorChange is set. A negative rarity keeps the old sprite name.
/// </summary>
public void SetupEmptySlot(int rarity,bool needColorChange){
if(orbIcon_!=null){
SimObjectPool.ReleaseOrbIcon(orbIcon_);
orbIcon_=null;
}
textName=string.Empty;
if(rarity>0){
textMessage=SysTextData.GetText("equip_orb_equip_star_rarity",rarity.ToString());
}else{
textMessage=string.Empty;
}
if(rarity>0){
textOrbRank="★"+rarity.ToString();
}else{
textOrbRank=string.Empty;
}
if(rarity>=0){
_spriteOrbSlot.spriteName="spr_orb_slot_l_"+rarity.ToString();
}
if(rarity==0&&needColorChange){
_spriteOrbSlot.color=Color.red;
}else{
_spriteOrbSlot.color=Color.white;
}
_spriteDark.gameObject.SetActive(false);
_spriteOrbSlot.gameObject.SetActive(true);
_buttonRemove.gameObject.SetActive(false);
_buttonDetail.gameObject.SetActive(false);
_buttonStrength.gameObject.SetActive(false);
_buttonOrbEdit.gameObject.SetActive(false);
_buttonOrbGrow.gameObject.SetActive(false);
_buttonEvolve.gameObject.SetActive(false);
}
/// <summary>
/// Clears all text, hides the slot sprite and every button except equip, and shows the dark
/// overlay.
/// </summary>
public void SetupInvalidSlot(){
if(orbIcon_!=null){
SimObjectPool.ReleaseOrbIcon(orbIcon_);
orbIcon_=null;
}
textName=string.Empty;
textMessage=string.Empty;
textOrbRank=string.Empty;
_spriteDark.gameObject.SetActive(true);
_spriteOrbSlot.gameObject.SetActive(false);
_buttonRemove.gameObject.SetActive(false);
_buttonDetail.gameObject.SetActive(false);
_buttonStrength.gameObject.SetActive(false);
_buttonOrbEdit.gameObject.SetActive(false);
_buttonOrbGrow.gameObject.SetActive(false);
_buttonEvolve.gameObject.SetActive(false);
}
/// <summary>
/// Returns the pooled icon so that it is not left attached to a destroyed plate.
/// </summary>
void OnDestroy(){
if(orbIcon_!=null){
SimObjectPool.ReleaseOrbIcon(orbIcon_);
orbIcon_=null;
}
}
}
}
