/*
 * Shows one compact orb slot. It places a pooled orb icon for an equipped orb, or a
 * rarity-coloured slot sprite and star label for an empty or invalid slot, and returns the icon to
 * the pool when the slot is emptied or destroyed.
 */
using DRAROTEC;using UnityEngine;
namespace Simulation{
public class SimUIDetailMiniOrbPlate:MonoBehaviour{
SimUIOrbIcon orbIcon_;
[SerializeField]
Transform _rootOrbIcon;
[SerializeField]
UISprite _spriteOrbSlot;
[SerializeField]
UILabel _labelOrbRank;
public SimUIDetailMiniOrbPlate(){}
public SimUIOrbIcon orbIcon{get{return orbIcon_;}}
public string textOrbRank{get{return _labelOrbRank.text;}set{_labelOrbRank.text=value;}}
public void Setup(SimJsonOrbData orbData,int rarity,bool isExtraSlot){
// Takes the icon from the pool on first use. A null orbData still creates the icon but leaves it
// without setup.
if(orbIcon_==null)orbIcon_=SimObjectPool.CreateOrbIcon(_rootOrbIcon);
if(orbData!=null){
_spriteOrbSlot.gameObject.SetActive(true);
// Only extra slots have their frame sprite replaced by the rarity sprite, for example
// "spr_orb_slot_l_3".
if(isExtraSlot){
_spriteOrbSlot.spriteName="spr_orb_slot_l_"+rarity.ToString();
}
orbIcon_.Setup(orbData);
orbIcon_.showLevel=true;
orbIcon_.showType=false;
orbIcon_.showPossession=false;
}
}
/// <summary>
/// For rarity 3, the label is "★3" and the sprite is "spr_orb_slot_l_3". Rarity 0 clears the label
/// and uses "_0", which turns red when needColorChange is set. A negative rarity hides the whole
/// plate and keeps the previous sprite name.
/// </summary>
public void SetupEmptySlot(int rarity,bool needColorChange){
if(rarity<0)this.gameObject.SetActive(false);
if(orbIcon_!=null){
SimObjectPool.ReleaseOrbIcon(orbIcon_);
orbIcon_=null;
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
_spriteOrbSlot.gameObject.SetActive(true);
}
public void SetupInvalidSlot(){
if(orbIcon_!=null){
SimObjectPool.ReleaseOrbIcon(orbIcon_);
orbIcon_=null;
}
textOrbRank=string.Empty;
_spriteOrbSlot.gameObject.SetActive(false);
}
void OnDestroy(){
if(orbIcon_!=null){
SimObjectPool.ReleaseOrbIcon(orbIcon_);
orbIcon_=null;
}
}
}
}
