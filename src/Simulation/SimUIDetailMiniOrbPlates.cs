/*
 * Fills the compact orb plates of one piece of gear. For every slot in the gear's base data, it
 * decides between an equipped orb, an empty slot and a slot locked behind awakening, and then it
 * marks the slots with negative rarity as invalid.
 */
using UnityEngine;
namespace Simulation{
public class SimUIDetailMiniOrbPlates:MonoBehaviour{
[SerializeField]
SimUIDetailMiniOrbPlate[]_orbPlates;
public SimUIDetailMiniOrbPlates(){}
public SimUIDetailMiniOrbPlate[]orbPlates{get{return _orbPlates;}}
public void Setup(SimJsonGearData gearData){
SimJsonGearBaseData baseData=SimBaseDataUtil.GetBaseData(gearData);
for(int i=0;i<baseData.orbSlot;i++){
bool hasExtraConditions=false;
bool needColorChange=false;
int awakeNum=0;
// Slots from index 4 onward are extra slots. For i=5, extraSlotNo is 1, and the loop counts awake
// entries until the first one whose orbSlotOpen[1] is positive.
int extraSlotNo=i-4;
foreach(SimJsonGearAwakeBaseData awakeData in baseData.awake){
if(extraSlotNo>=0&&awakeData.orbSlotOpen.Length>extraSlotNo&&awakeData.orbSlotOpen[extraSlotNo]>0){
hasExtraConditions=true;
break;
}
awakeNum++;
}
// If the third awake entry opens the slot, awakeNum is 2, and gear with awakeCount 1 gets a red
// empty slot.
if(hasExtraConditions&&gearData.awakeCount<awakeNum){
needColorChange=true;
}
// Slots beyond the gear's orb array take their rarity from the base data.
if(i<gearData.orb.Length){
if(gearData.orb[i].id!=0){
orbPlates[i].Setup(gearData.orb[i],gearData.orb[i].slotLevel,i>=4?true:false);
}else{
orbPlates[i].SetupEmptySlot(gearData.orb[i].slotLevel,needColorChange);
}
}else{
orbPlates[i].SetupEmptySlot(baseData.orbSlotInfo[i].orbSlotRarity, needColorChange);
}
}
// Requires orbSlotInfo to have at least as many entries as there are plates.
for(int i=0;i<_orbPlates.Length;i++){
if(baseData.orbSlotInfo[i].orbSlotRarity<0){
orbPlates[i].SetupInvalidSlot();
}
}
}
}
}
