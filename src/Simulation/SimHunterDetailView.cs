/*
 * Builds the hunter detail screen and fills it from hunter or player data. cmdCreate runs as a
 * phase machine across repeated calls. It loads one prefab for each ResourceType, waits until
 * every load is done, then instantiates the panels. After creation, one of the Setup overloads or
 * ParamSetup pushes the data into the child components, and detailAnimationChange steps those
 * panels through their move animations. The DetailType given to the constructor chooses which
 * panels exist. Normal builds the rotatable hunter model and background, and Equip builds the
 * equipment model and status panel. release_ destroys everything created, and both cmdRelease and
 * OnDestroy call it.
 */
using DRAROTEC;using UnityEngine;

namespace Simulation{
public class SimHunterDetailView:SimPanelView{

/// <summary>
/// Chooses which panel set cmdCreate builds and which branches cmdShow and detailAnimationChange
/// take; Num is only a count.
/// </summary>
public enum DetailType{
Normal,
Equip,
Num,
};

/// <summary>
/// Each member's name becomes a prefab file name in cmdCreate, so renaming or reordering a member
/// changes which asset is loaded and which index the code reads. Num sizes requests_.
/// </summary>
enum ResourceType{
SimDetailHunterProfile,
SimDetailPlayerInfo,
SimDetailHunterTitle,
SimDetailHunterModel,
SimAbilityButton,
SimEquipDetailHunters,
SimDetailHunterStatus,
SimGearBurstList,
SimGearAbiltyList,
SimBgDetail,
SimDetailHunterResist,
SimDetailHunterResistCell,
Num,
};

/// <summary>
/// Holds one load request per ResourceType, indexed by casting the enum to int.
/// </summary>
SysResourceRequest[]requests_;
DetailType detailType_;
GameObject goSimDetailHunterProfile_;
GameObject goSimDetailPlayerInfo_;
GameObject goSimDetailHunterTitle_;
GameObject goSimDetailHunterResist_;
GameObject goSimAbilityButton_;
GameObject goHunterModel_;
// 装備用
GameObject goSimEquipModel_;
GameObject goSimEquipAbility_;
GameObject goSimGearBurstList_;
GameObject goSimGearAbiltyList_;
GameObject goSimBG_;
// 装備欄とパネル
SimUIDetailEquipPlates equipPlates_;
SimUIPlayerInfo playerInfo_;
SimUIDetailParameter parameter_;
SimUIDetailHunterTitle hunterTitle_;
SimUIDetailHunterResist hunterResist_;
// 背景、モデル切り替え
SimUIMenuSubSwitch menuSubSwitch_;
SimUIButton buttonAbility_;
SimUIDetailHunterModel hunterModel_;
// 装備詳細＜アイコン、ビュー)
SimUIDetailHunterProfile hunterProfile_;
SimUIEquipDetailHunters equipModel_;
SimUIEquipAbility equipAbility_;
SimUIGearAbilityPlates gearAbilityPlates_;
SimUIGearBurstPlates gearBurstPlates_;
SimUIPotentialButton potentialButton_;
Animation buttonAbilityAnim_;
/// <summary>
/// The type is fixed for the view's lifetime because cmdCreate reads it to decide which objects to
/// instantiate.
/// </summary>
public SimHunterDetailView(DetailType type=DetailType.Normal){
detailType_=type;
}
public SimUIDetailEquipPlates equipPlates{get{return equipPlates_;}}
public SimUIPlayerInfo playerInfo{get{return playerInfo_;}}
public SimUIDetailParameter parameter{get{return parameter_;}}
public SimUIDetailHunterTitle hunterTitle{get{return hunterTitle_;}}
public SimUIDetailHunterModel hunterModel{get{return hunterModel_;}}
public SimUIDetailHunterResist hunterResist{get{return hunterResist_;}}
public SimUIEquipDetailHunters equipModel{get{return equipModel_;}}
public SimUIDetailHunterProfile hunterProfile{get{return hunterProfile_;}}
public SimUIEquipAbility equipAbility{get{return equipAbility_;}}
public SimUIButton buttonAbility{get{return buttonAbility_; } }
public SimUIGearAbilityPlates gearAbilityPlates { get { return gearAbilityPlates_; } }
public SimUIGearBurstPlates gearBurstPlates { get { return gearBurstPlates_; } }
public Animation buttonAbilityAnim{get{return buttonAbilityAnim_;}}
public SimUIPotentialButton buttonPotential { get { return potentialButton_; } }
/// <summary>
/// Expects a Normal view, because it uses hunterModel_, which only the Normal path of cmdCreate
/// creates. The quest data read from args in cmdCreate is passed on to the equipment plates.
/// </summary>
public void Setup(SimJsonPlayerData playerData){
playerInfo.Setup(playerData);
equipPlates.Setup(playerData, questData_);
parameter.Setup(playerData);
hunterTitle.Setup(playerData);
hunterProfile.headAbility.Setup(playerData.hunter);
gearAbilityPlates.Setup(playerData.hunter);
gearBurstPlates.Setup(playerData.hunter);
var hunter=hunterModel_.GetHunterModel(SimDetailHunterPosition.Hunter);
// Puts the model on the culling layer returned for index 0, so the camera that renders that layer
// shows it.
hunter.layerName=SimHunterUtil.GetCullingLayerName(0);
hunter.SetupHunterDetail(playerData.hunter, null);
//背景の変更
changeSubMenuSprite(playerData.hunter.gender);
potentialButton_.Setup(playerData.hunter);
hunterResist_.Setup(playerData.hunter);
hunterProfile.SetBreedIcon(playerData.mainMonsterId,playerData.mainMonsterLevel);
hunterProfile.SetMoncoreButton(playerData.hunter);
}
/// <summary>
/// Expects an Equip view, because equipModel_ is only created on the Equip path of cmdCreate.
/// Unlike the player overload, it hides the title and builds the model from the deck and hunter
/// numbers instead of from the hunter data.
/// </summary>
public void Setup(SimJsonHunterData hunterData, int deckId, int hunterNo){
equipPlates.Setup(hunterData, questData_);
parameter.Setup(hunterData);
hunterTitle.Setup(hunterData);
hunterTitle.gameObject.SetActive(false);
hunterProfile.headAbility.Setup(hunterData);
gearAbilityPlates.Setup(hunterData);
gearBurstPlates.Setup(hunterData);
//背景の変更
changeSubMenuSprite(hunterData.gender);
potentialButton_.Setup(hunterData);
hunterResist_.Setup(hunterData);
equipModel_.ModelSetup(deckId, hunterNo);
hunterProfile.SetMoncoreButton(hunterData);
}
/// <summary>
/// Refreshes the same panels as the hunter overload but leaves the 3D model alone. It also resets
/// the parameter colours after they are set.
/// </summary>
public void ParamSetup(SimJsonHunterData hunterData) {
equipPlates.Setup(hunterData, questData_);
parameter.Setup(hunterData);
parameter.ColorInit();
hunterTitle.Setup(hunterData);
hunterTitle.gameObject.SetActive(false);
hunterProfile.headAbility.Setup(hunterData);
gearAbilityPlates.Setup(hunterData);
gearBurstPlates.Setup(hunterData);
//背景の変更
changeSubMenuSprite(hunterData.gender);
potentialButton_.Setup(hunterData);
hunterResist_.Setup(hunterData);
hunterProfile.SetMoncoreButton(hunterData);
}
//背景の変更
public void changeSubMenuSprite(int gender) {
// Only gender 1 selects the male sprite, and any other value, including 0, selects the female one.
if (gender == 1) {
menuSubSwitch_.switchSprite.spriteName = "spr_male";
}
else {
menuSubSwitch_.switchSprite.spriteName = "spr_female";
}
}
//詳細画面のアニメーション切り替え
public void detailAnimationChange(int animNum) {
if (animNum == 0) {
if (detailType_ == DetailType.Normal) {
hunterModel_.PlayMoveAnimation(true);
}
hunterProfile_.AbilityAnimation(0);
hunterResist_.MoveAnimation(false);
}
else if(animNum == 1){
if (detailType_ == DetailType.Normal) {
hunterModel_.PlayMoveAnimation(false);
}
gearBurstPlates_.MoveAnimation(true);
hunterProfile_.AbilityAnimation(1);
}
else if(animNum == 2){
gearAbilityPlates_.MoveAnimation(true);
gearBurstPlates_.MoveAnimation(false);
}
else if(animNum == 3){
hunterResist_.MoveAnimation(true);
gearAbilityPlates_.MoveAnimation(false);
hunterProfile_.AbilityAnimation(2);
}
}
//Json情報の取得
SimJsonQuestData questData_;
//シーンに設置する物をすべて生成
public override void cmdCreate() {
// The phase moves 0 to 1 to 2 for both types. In phase 1 the code returns early until every
// request isDone, then builds everything in one call, and phase 2 reports Done on the next call.
switch (phase){
case 0:
requests_=new SysResourceRequest[(int)ResourceType.Num];
for(int i=0;i<(int)ResourceType.Num;++i){
// For example, SimBgDetail loads "Assets/Sim Assets/Interfaces/Prefabs/Detail/SimBgDetail.prefab".
requests_[i]=SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Detail/"+((ResourceType)i).ToString()+".prefab");
}
// Falls straight into the wait check so that already finished loads do not cost an extra call.
goto case 1;
case 1:
// Set explicitly because this case is also reached by the fall-through from case 0.
phase=1;
for(int i=0;i<(int)ResourceType.Num;++i){
// Leaves phase at 1, so the next call checks all the requests again.
if(!requests_[i].isDone)return;
}
//NULLで初期化
questData_ = null;
if (args.Length > 0){
questData_ = (SimJsonQuestData)args[0];
}
//装備画面以外＜装備＋詳細も含む）
goSimDetailHunterProfile_=SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimDetailHunterProfile].prefab);
hunterProfile_=goSimDetailHunterProfile_.GetComponent<SimUIDetailHunterProfile>();
hunterProfile_.Setup(true);
parameter_=goSimDetailHunterProfile_.GetComponentInChildren<SimUIDetailParameter>();
equipPlates_=goSimDetailHunterProfile_.GetComponentInChildren<SimUIDetailEquipPlates>();
//背景変更ボタン
menuSubSwitch_=hunterProfile_.menuSubSwitch;
potentialButton_ = hunterProfile_.potentialButton;
goSimDetailPlayerInfo_=SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.TopLeft,requests_[(int)ResourceType.SimDetailPlayerInfo].prefab);
playerInfo_=goSimDetailPlayerInfo_.GetComponent<SimUIPlayerInfo>();
goSimDetailHunterTitle_=SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale,requests_[(int)ResourceType.SimDetailHunterTitle].prefab);
hunterTitle_=goSimDetailHunterTitle_.GetComponent<SimUIDetailHunterTitle>();
goSimDetailHunterResist_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimDetailHunterResist].prefab);
hunterResist_ = goSimDetailHunterResist_.GetComponent<SimUIDetailHunterResist>();
// The resist panel receives the cell prefab so that it can create its rows itself.
hunterResist_.Init(requests_[(int)ResourceType.SimDetailHunterResistCell].prefab);
// The resist, ability and burst panels start hidden, and detailAnimationChange moves them in
// later.
hunterResist_.gameObject.SetActive(false);
goSimAbilityButton_=SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.TopRight,requests_[(int)ResourceType.SimAbilityButton].prefab);
buttonAbility_=goSimAbilityButton_.GetComponent<SimUIButton>();
buttonAbilityAnim_ = buttonAbility_.GetComponent<Animation>();
goSimGearAbiltyList_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimGearAbiltyList].prefab);
gearAbilityPlates_ = goSimGearAbiltyList_.GetComponent<SimUIGearAbilityPlates>();
gearAbilityPlates_.gameObject.SetActive(false);
goSimGearBurstList_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimGearBurstList].prefab);
gearBurstPlates_ = goSimGearBurstList_.GetComponent<SimUIGearBurstPlates>();
gearBurstPlates_.gameObject.SetActive(false);
// Equip views skip the hunter model and background and jump to case 3.
if (detailType_ == DetailType.Equip) {
//装備
goto case 3;
}
goHunterModel_=SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale,requests_[(int)ResourceType.SimDetailHunterModel].prefab);
goHunterModel_.GetComponent<BoxCollider>().enabled = false;
hunterModel_=goHunterModel_.GetComponent<SimUIDetailHunterModel>();
goSimBG_= SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center,requests_[(int)ResourceType.SimBgDetail].prefab);
// Goes from phase 1 to 2, so the next call reaches Done.
phase++;
break;
case 2:
Done(null);
break;
case 3:
//装備画面用
goSimEquipModel_=SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale,requests_[(int)ResourceType.SimEquipDetailHunters].prefab);
equipModel_=goSimEquipModel_.GetComponent<SimUIEquipDetailHunters>();
// The same hunter model prefab that Normal instantiates directly is handed to the equipment model,
// which creates its own copies.
equipModel_.Setup(requests_[(int)ResourceType.SimDetailHunterModel].prefab);
goSimEquipAbility_=SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.CenterScale,requests_[(int)ResourceType.SimDetailHunterStatus].prefab);
equipAbility_=goSimEquipAbility_.GetComponent<SimUIEquipAbility>();
equipAbility_.SetupInit();
// Also goes from phase 1 to 2, because case 3 runs within the phase-1 call.
phase++;
break;
}
}
public override void cmdShow(){
// Normal always hides the head ability button. Equip shows it only when nextTutorialId is 0.
if(detailType_ == DetailType.Normal) {
hunterModel_.InitRotation(false);
hunterProfile_.headAbility.abilityButton.isDisplay = false;
}
else if (detailType_ == DetailType.Equip) {
if (SimParamManager.jsonLoginData.nextTutorialId != 0) {
hunterProfile_.headAbility.abilityButton.isDisplay = false;
}
else {
hunterProfile_.headAbility.abilityButton.isDisplay = true;
}
}
// A positive nextTutorialId also hides the breed button for both types.
if (SimParamManager.jsonLoginData.nextTutorialId > 0) {
hunterProfile_.breedButton.isDisplay = false;
}
// Runs the base show through SelfCommand with the same args before reporting Done.
SelfCommand(base.cmdShow, args);
Done();
}
public override void cmdRelease() {
release_();
Done();
}
protected override void OnDestroy() {
release_();
base.OnDestroy();
}
/// <summary>
/// Checking for null before each Destroy makes the second call harmless when cmdRelease and then
/// OnDestroy both run. The component references are cleared afterwards because they live on the
/// destroyed objects.
/// </summary>
protected void release_() {
if (goSimDetailHunterProfile_ != null) {
GameObject.Destroy(goSimDetailHunterProfile_);
goSimDetailHunterProfile_ = null;
hunterProfile_ = null;
}
if (goSimDetailPlayerInfo_ != null) {
GameObject.Destroy(goSimDetailPlayerInfo_);
goSimDetailPlayerInfo_ = null;
}
if (goSimDetailHunterTitle_ != null) {
GameObject.Destroy(goSimDetailHunterTitle_);
goSimDetailHunterTitle_ = null;
}
if (goSimDetailHunterResist_ != null) {
GameObject.Destroy(goSimDetailHunterResist_);
goSimDetailHunterResist_ = null;
}
if (goSimAbilityButton_ != null) {
GameObject.Destroy(goSimAbilityButton_);
goSimAbilityButton_ = null;
}
if (goHunterModel_ != null) {
GameObject.Destroy(goHunterModel_);
goHunterModel_ = null;
}
if (goSimEquipModel_ != null) {
GameObject.Destroy(goSimEquipModel_);
goSimEquipModel_ = null;
}
if (goSimEquipAbility_ != null) {
GameObject.Destroy(goSimEquipAbility_);
goSimEquipAbility_ = null;
}
if(goSimGearBurstList_!=null) {
GameObject.Destroy(goSimGearBurstList_);
goSimGearBurstList_= null;
}
if (goSimGearAbiltyList_ != null) {
GameObject.Destroy(goSimGearAbiltyList_);
goSimGearAbiltyList_ = null;
}
if (goSimBG_ != null) {
GameObject.Destroy(goSimBG_);
goSimBG_ = null;
}
equipPlates_ = null;
playerInfo_ = null;
parameter_ = null;
hunterTitle_ = null;
hunterResist_ = null;
menuSubSwitch_ = null;
buttonAbility_ = null;
hunterModel_ = null;
equipModel_ = null;
equipAbility_ = null;
gearAbilityPlates_ = null;
gearBurstPlates_ = null;
potentialButton_ = null;
}
}
}
