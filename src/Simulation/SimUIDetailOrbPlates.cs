/*
 * Applies the same slot rules as the compact orb plates to the full orb rows. Equipped orbs use
 * Setup, empty slots use SetupEmptySlot with a red tint while awakening is still needed, and slots
 * with negative rarity are invalidated.
 */
using UnityEngine;

namespace Simulation{
public class SimUIDetailOrbPlates:MonoBehaviour{
[SerializeField]
SimUIDetailOrbPlate[]_orbPlates;
public SimUIDetailOrbPlates(){}
public SimUIDetailOrbPlate[]orbPlates{get{return _orbPlates;}}
public void Setup(SimJsonGearData gearData){
SimJsonGearBaseData baseData=SimBaseDataUtil.GetBaseData(gearData);
for(int i=0;i<baseData.orbSlot;i++){
bool hasExtraConditions=false;
bool needColorChange=false;
int awakeNum=0;
// Index 4 is the first extra slot, so slots 0 to 3 never need awakening and are never tinted.
int extraSlotNo=i-4;
foreach(SimJsonGearAwakeBaseData awakeData in baseData.awake){
if(extraSlotNo>=0&&awakeData.orbSlotOpen.Length>extraSlotNo&&awakeData.orbSlotOpen[extraSlotNo]>0){
hasExtraConditions=true;
break;
}
awakeNum++;
}
// awakeNum is the index of the first awake entry that opens this slot, and the slot stays locked
// while awakeCount is below it.
if(hasExtraConditions&&gearData.awakeCount<awakeNum){
needColorChange=true;
}
if(i<gearData.orb.Length){
if(gearData.orb[i].id!=0){
orbPlates[i].Setup(gearData.orb[i],gearData.orb[i].slotLevel,i>=4?true:false);
}else{
orbPlates[i].SetupEmptySlot(gearData.orb[i].slotLevel,needColorChange);
}
}else{
// Slots that the gear's orb array does not cover use the rarity from the base data.
orbPlates[i].SetupEmptySlot(baseData.orbSlotInfo[i].orbSlotRarity, needColorChange);
}
}
// Runs over every plate, so orbSlotInfo must have at least _orbPlates.Length entries.
for(int i=0;i<_orbPlates.Length;i++){
if(baseData.orbSlotInfo[i].orbSlotRarity<0){
orbPlates[i].SetupInvalidSlot();
}
}
}
}
}
