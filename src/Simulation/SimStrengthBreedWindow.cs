#define JP001605_0
using UnityEngine;

using System;
using System.Collections.Generic;
using DRAROTEC;
using Simulation;

namespace Simulation
{
    public class SimStrengthBreedWindow : SimWindowBase
    {
        private const int MATERIAL_MAX = 10;
        private const int KELORRIE_FAMILIA = 211;
        class SimMaterialGearInfo
        {
            public int id;
            public Int64 uniqueId;
            public int exp;
        }

        private SimStrengthBreedView view_ = null;

        private SimWindowInputResult inputResult_ = null;
        private SysCommandRequest cmdRequest_ = null;
        private SysCommandRequest cmdDialogRequest_ = null;
        private SysCommandRequest cmdMageRequest_ = null;

        private SimJsonBreedMonsterData originBreedData_ = null;
        private SimJsonBreedMonsterData randomBreedData_ = null;
        private SimSeqHttpRequestBreedMonster breedRequest_ = null;
        private SimSeqHttpRequestGetEquipData equipData_ = null;
        private SimSeqHttpRequestChangeEquip changeEquip_ = null;
        private SimJsonGearData[] randomMaterialGear_ = new SimJsonGearData[10];
        bool isAnim = false;
        bool isBaseChange_ = false;
        SimJsonBreedMonster powerUpBreedMonster_ = null;
        SimJsonMultiRewardData[] breedReward_ = null;

        private List<SimMaterialGearInfo> _materialGears= new List<SimMaterialGearInfo>();
        private SimStrengthDialogCondition strengthCondition_;
        private bool isOrder_;
        private bool isRandom_;

        public  SimStrengthBreedWindow(SimJsonBreedMonsterData breedData, bool isChange = true)
        {
            originBreedData_ = breedData;
            isBaseChange_ = isChange;
        }
        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("breed_confirmation_title");
            SimStrengthParameter parameter = new SimStrengthParameter();
            parameter.materialGear = new SimJsonGearData[MATERIAL_MAX];
            parameter.strengthGear = new SimJsonGearData();
            parameter.strengthMonster = new SimJsonBreedMonsterData();
            parameter.needGold = 0;
            parameter.getExp = 0;
            parameter.scrollPosition = Vector3.zero;
            parameter.scrollOffset = Vector2.zero;
            SimParamManager.strengthParameter = parameter;
            SimParamManager.strengthParameter.strengthMonster = originBreedData_;

            equipData_ = new SimSeqHttpRequestGetEquipData();
            view_ = new SimStrengthBreedView(originBreedData_, isBaseChange_);
            return view_;
        }
        public override void cmdCreate()
        {
            switch( phase )
            {
                case 0:
					if( !equipData_.request.isDone )
					{
						break;
					}
					else if( equipData_.request.isError )
					{
						equipData_ = new SimSeqHttpRequestGetEquipData();
					}
					else
					{
						SimParamManager.jsonEquipDatas = equipData_.jsonResult;
						SimParamManager.jsonHome.userParam.gear = SimParamManager.jsonEquipDatas.gear.Length;
						equipData_ = null;
                        ++phase;
					}
                    break;
                case 1:
                    WaitCommand(view_, view_.cmdCreate);
                    ++phase;
                    break;
                case 2:
                    view_.MaterialGearIconSetup();
                    ExpSetup();
                    GoldSetup();
#if JP001605_0     //ベースになる生物を強化への移動は格好が悪いので、超進化処理をそのまま表示
                        view_.breedStrength.SetupStrength( LimitSetBreedData() ,
                        originBreedData_.level == SimBreedLevelUtil.getLevelExp_(LimitSetBreedData(), SimParamManager.strengthParameter.getExp) ? false : true,
                        originBreedData_.exceedLimit,
                        originBreedData_.level);
#endif
                    view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate();
                    Done();
                    break;
            }
        }
        public override void cmdShow()
        {
            SimWindowChangeType type = (SimWindowChangeType)args[0];
            if(type == SimWindowChangeType.Back)
            {
                if( isAnim )
                {
                    GearUpdate( powerUpBreedMonster_ );
                }
                view_.MaterialGearIconSetup();
                view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate();
                ExpSetup();
                GoldSetup();
            }
            SimUIManager.ticker.Setup(10116);
            SelfCommand( base.cmdShow , args[0] );
            Done();
        }
        public override void cmdInput()
        {
            switch(phase)
            {
                case 0:
                    phase = 0;
                    inputResult_ = null;
						cmdRequest_ = null;
                        cmdMageRequest_ = null;
                        cmdDialogRequest_ = null;
                    if( isAnim )
                    {
                        isAnim = false;
                        GearUpdate( powerUpBreedMonster_ );
                        equipData_ = new SimSeqHttpRequestGetEquipData();
                        goto case 202;
                    }
                    else
                    {
                        isAnim = false;
                        if( breedReward_ != null )
						{
							goto case 500;
						}
                        view_.MaterialGearIconSetup();
                        addCallback_();
                        SimUIManager.BeginAcceptButtonPress();
                        view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate();
                        ExpSetup();
                        GoldSetup();
                               view_.breedStrength.SetupStrength( LimitSetBreedData() ,
                               originBreedData_.level == SimBreedLevelUtil.getLevelExp_(LimitSetBreedData(), SimParamManager.strengthParameter.getExp) ? false : true,
                               originBreedData_.exceedLimit,
                               originBreedData_.level);
                        SimStrengthMemorize.Load(ref strengthCondition_, ref isOrder_, ref isRandom_);
                        ++phase;
                    }
                    break;
                case 1:
                    if( isRandom_ )
                    {
                        isRandom_ = false;
                        SimStrengthMemorize.Save(strengthCondition_, isOrder_, isRandom_);
                        SetMaterialGear();
                    }
                    if( cmdDialogRequest_ != null )
                    {
                        goto case 300;
                    }
                    else if( cmdRequest_ != null )
                    {
                        goto case 100;
                    }
                    else if( cmdMageRequest_ != null )
                    {
                        goto case 200;
                    }
                    else if( inputResult_ == null )
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                        {
                            break;
                        }
                    }
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    break;
                case 100:
                    phase = 100;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    WaitRequest(cmdRequest_);
                    ++phase;
                    break;
                case 101:
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    int ret = (int)cmdRequest_.result;
                    if ( ret == 2 )
                    {
                        requestChangeEquip();
                        goto case 200;
                    }
                    else if ( ret == 1 )
                    {
                        goto case 0;
                    }
                    else if( inputResult_ != null )
                    {
                        Done(inputResult_);
                        return;
                    }
                    break;
                case 300:
                    phase = 300;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    WaitRequest(cmdDialogRequest_);
                    ++phase;
                    break;
                case 301:
                    int no = (int)cmdDialogRequest_.result;
                    if( no == 2 )
                    {
                        addCallback_();
                        SimUIManager.BeginAcceptButtonPress();
                        MageCheck();
                        if ( cmdRequest_ != null) goto case 100;
                        goto case 200;
                    }
                    else if ( no == 1 )
                    {
                        goto case 0;
                    }
                    break;
                case 200:
                    phase = 200;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    WaitRequest(cmdMageRequest_);
                    ++phase;
                    break;
                case 201:
                    {
                        inputResult_ = cmdMageRequest_.result as SimWindowInputResult;
                        SimJsonBreedMonster phase1Data = (SimJsonBreedMonster)cmdMageRequest_.result;
                        if (SimHttpUtil.GetResCode(cmdMageRequest_) == 0)
                        {
                            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimBreedStrengthAnimWindow(phase1Data) };
                            isAnim = true;
                            powerUpBreedMonster_ = phase1Data;
                            breedReward_ = phase1Data.multiReward;
                            SimParamManager.jsonHome.userParam.gold -= SimParamManager.strengthParameter.needGold;
                            SimUserParamUtil.ApplyToUI();
                        }
                        if (inputResult_ != null)
                        {
                            Done(inputResult_);
                            return;
                        }
                    }
                    goto case 0;
                case 202:
                    phase = 202;
                    if (equipData_ != null)
                    {
                        if( !equipData_.request.isDone)
                            break;
						else
						{
							SimParamManager.jsonEquipDatas = equipData_.jsonResult;
							SimParamManager.jsonHome.userParam.gear = SimParamManager.jsonEquipDatas.gear.Length;
							upDatePlayerHunter();
							equipData_ = null;
							if ( !isBaseChange_ )
							{
								changeEquip_ = new SimSeqHttpRequestChangeEquip();
								changeEquip_.equip = string.Empty;
								changeEquip_.deckNo = SimParamManager.jsonHome.userParam.deckNo;
								++phase;
							}
							else
								goto case 0;
						}
                    }
                    break;
                case 203:
                    if (changeEquip_ != null)
                    {
                        if (!changeEquip_.request.isDone)
                            break;
						else
						{
							SimParamManager.jsonDeckDatas = changeEquip_.jsonResult.deckData;
							changeEquip_ = null;
							goto case 0;
						}
                    }
                    break;
                case 400:
                    phase = 400;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    SetMaterialGear();
                    SimStrengthMemorize.Save(strengthCondition_, isOrder_, isRandom_);
                    phase = 0;
                    break;

                case 500:
                    phase = 500;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					if(breedReward_.Length == 0)
					{
						breedReward_ = null;
						goto case 0;
					}
                    ++phase;
                    break;
                case 501:
                    for( int i = 0; i < breedReward_.Length; ++i)
					{
                        WaitCommand(view_, view_.cmdOpenDialog, breedReward_[i] );
					}
                    breedReward_ = null;
					goto case 0;
            }
        }
        private void addCallback_()
        {
            view_.randomButton.onPressOn += OnPressRandom;
            view_.equipStrengthButton.startButton.onPressOn += OnPressStartStrength;
            view_.equipStrengthButton.changeButton.onPressOn += OnPressChangeOrigin;
            foreach (SimUIButton materialButton in view_.equipMaterialGear.materialGearButton)
            {
                materialButton.onPressOn += OnPressMaterialChange;
            }
            addCallbackMaterialIcon();
        }
        private void addCallbackMaterialIcon()
        {
            foreach (GameObject materialIcon in view_.goMaterialIcon)
            {
                if(materialIcon != null)
                {
                    materialIcon.GetComponent<SimUIButton>().onPressOn += OnPressMaterialChange;
                }
            }
        }
        private void removeCallback_()
        {
            view_.randomButton.onPressOn -= OnPressRandom;
            view_.equipStrengthButton.startButton.onPressOn -= OnPressStartStrength;
            view_.equipStrengthButton.changeButton.onPressOn -= OnPressChangeOrigin;
            foreach (SimUIButton materialButton in view_.equipMaterialGear.materialGearButton)
            {
                materialButton.onPressOn -= OnPressMaterialChange;
            }
             foreach (GameObject materialIcon in view_.goMaterialIcon)
            {
                if(materialIcon != null)
                {
                    materialIcon.GetComponent<SimUIButton>().onPressOn -= OnPressMaterialChange;
                }
            }
        }
            private void OnPressRandom( int buttonNo )
            {
                SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
                inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = new SimRandomStrengthWindow(true) };
            }
        private void OnPressStartStrength(int buttonNo)
        {
            MageCheck();
        }
        private void MageCheck()
        {
            string checkText = SysTextData.GetText("equip_mage_error_text01");
                if(IsMageSR())
                {
                if(IsMageOrb())
                {
                    checkText = checkText + "\n\n" + SysTextData.GetText("equip_orb_error_text01");
                }
                cmdRequest_ = SimSeqMessageDialog.CreateYesNo(checkText).request;
                }
                else if(IsMageOrb())
                {
                cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("equip_orb_error_text02")).request;
                }
                else
                {
                    requestChangeEquip();
                }
        }
        private void OnPressChangeOrigin(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Back };
        }
        private void OnPressMaterialChange(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimBreedMaterialSelectWindow(0,originBreedData_) };
        }
        private void ExpSetup()
        {
            int nextLevelExp = SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level, SimBaseDataUtil.GetBaseData(originBreedData_).rarity) - originBreedData_.exp  ;
            int prevLevel = originBreedData_.level - 1;
            if(prevLevel < 0)
            {
                prevLevel = 0;
            }
            float levelUpWorkValue = SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level, SimBaseDataUtil.GetBaseData(originBreedData_).rarity) - SimBreedLevelUtil.getLimitLevelExp(prevLevel, SimBaseDataUtil.GetBaseData(originBreedData_).rarity);
            float currentExpWorkValue = originBreedData_.exp - SimBreedLevelUtil.getLimitLevelExp(prevLevel, SimBaseDataUtil.GetBaseData(originBreedData_).rarity);
            
            view_.equipGearExpGauge.expSlider.value = currentExpWorkValue / levelUpWorkValue;
            float workValue = (currentExpWorkValue + SimParamManager.strengthParameter.getExp) / levelUpWorkValue;
            
            //マイナスは0にに補正
            if (SimParamManager.strengthParameter.getExp <= 0)
            {
                workValue = 0;
            }
            //100%超えてすぎは100%に補正
            if(workValue > 1.0f)
            {
                workValue = 1.0f;
            }
            
            view_.equipGearExpGauge.expNextLevelSlider.value = workValue;
            view_.equipGearExpGauge.getExpLabel.text = "+" + SimParamManager.strengthParameter.getExp;

            view_.equipGearExpGauge.nextLevelExpLabel.text = nextLevelExp.ToString();
            if (!StrengthLimitCheck())
            {
                view_.equipGearExpGauge.nextLevelExpLabel.text = "-";
            }
        }
        private void GoldSetup()
        {
            view_.equipMaterialGear.needGoldLabel.text = SimParamManager.strengthParameter.needGold.ToString();
        }
        private void requestChangeEquip()
        {
            breedRequest_ = null;
            string ewuip = string.Empty;
            if(SimParamManager.strengthParameter.materialGear[0].uniqueId == 0)
            {
                return;
            }
            breedRequest_ = new SimSeqHttpRequestBreedMonster();
            foreach (SimJsonGearData gearData in SimParamManager.strengthParameter.materialGear)
            {
                if(gearData == null)
                {
                    break;
                }
                ewuip = ewuip + gearData.uniqueId.ToString() + ",";
            }
            if( breedRequest_ != null )
            {
                breedRequest_.breedId = SimParamManager.strengthParameter.strengthMonster.id;
                breedRequest_.sacrifice = ewuip;
                cmdMageRequest_ = breedRequest_.request;
            }
        }
        private void GearUpdate(SimJsonBreedMonster jsonBreed)
        {
            int i;
            SimStrengthParameter parameter = new SimStrengthParameter();
            parameter.materialGear = new SimJsonGearData[MATERIAL_MAX];
            parameter.strengthGear = new SimJsonGearData();
            parameter.strengthMonster = new SimJsonBreedMonsterData();
            parameter.needGold = 0;
            parameter.getExp = 0;
            SimParamManager.strengthParameter = parameter;
            for (i = 0; i < SimParamManager.jsonBreedMonsterDatas.breedData.Length; ++i)
            {
                if (SimParamManager.jsonBreedMonsterDatas.breedData[i].id == jsonBreed.breedData.id)
                {
                    SimParamManager.jsonBreedMonsterDatas.breedData[i] = jsonBreed.breedData;
                }
            }
            originBreedData_ = jsonBreed.breedData;
            SimParamManager.strengthParameter.strengthMonster = originBreedData_;
            view_.breedStrength.Setup(originBreedData_ , null , false);
        }
        private bool IsMageSR()
        {
            foreach (SimJsonGearData material in SimParamManager.strengthParameter.materialGear)
            {
                if (material == null) break;
                if (SimBaseDataUtil.GetBaseData(material).rarity >= 4)
                {
                    return true;
                }
            }
            return false;
        }
        private bool IsMageOrb()
        {
            foreach (SimJsonGearData material in SimParamManager.strengthParameter.materialGear)
            {
                if(material == null) break;
                foreach (SimJsonOrbData orbData in material.orb)
                {
                    if(orbData == null)
                        continue;
                    if( orbData.uniqueId != 0 )
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void ExpCaluculation()
        {
            int needGold = 0;
            int getExp = 0;
            foreach (SimJsonGearData material in SimParamManager.strengthParameter.materialGear)
            {
                if (material == null) break;
                SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(material);
                needGold += (SimParamManager.strengthParameter.strengthMonster.level + material.level) * 100;

                getExp += GetGearExp(baseData, material.level);
            }
            SimParamManager.strengthParameter.needGold = needGold;
            SimParamManager.strengthParameter.getExp = getExp;
        }
        private int GetGearExp(SimJsonGearBaseData baseData ,int level )
        {
            //設定値をとってくる
            return SimBreedLevelUtil.getGearBreedExp(baseData , level);
        }
        private SimJsonHunterData checkEquipHunter(SimJsonGearData gearData)
        {
            foreach(SimJsonDeckData deckData in SimParamManager.jsonDeckDatas )
            {
                foreach ( SimJsonHunterData hunterData in deckData.hunterData)
                {
                    if( hunterData.weapon.uniqueId == gearData.uniqueId )
                    {
                        return hunterData;
                    }
                    else if( hunterData.helmet.uniqueId == gearData.uniqueId)
                    {
                        return hunterData;
                    }
                    else if (hunterData.armor.uniqueId == gearData.uniqueId)
                    {
                        return hunterData;
                    }
                    else if(hunterData.gauntlet.uniqueId == gearData.uniqueId)
                    {
                        return hunterData;
                    }
                }
            }
            return null;
        }
        private SimJsonGearData checkSelectGear(SimJsonGearData gearData)
        {
            foreach(SimJsonGearData randomGear in randomMaterialGear_)
            {
                if(randomGear == null)
                {
                    break;
                }
                if(randomGear.uniqueId == gearData.uniqueId )
                {
                    return randomGear;
                }
            }
            return null;
        }
		
		bool IsMaterialGearListIn(SimJsonGearData gearData, int phase)
		{
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);
            if (checkSelectGear(gearData) != null ) { return false; }

            if (phase == 0)
            {
                //　１回目のソート ＳＲのキロメンと名のついた装備で、素材用、ＳＲ
                if (baseData.purpose == 2 && baseData.rarity == 2)
                {
                    return true;
                }
            }
            else if (phase == 1)
            {
                //　２回目のソート Ｒのキロメンと名のついた装備で、素材用、Ｒ
                if (baseData.purpose == 2 && baseData.rarity == 1)
                {
                    return true;
                }
            }
            else if( phase == 2)
            {
                //　３回目のソート Ｃのキロメンと名のついた装備で、素材用、Ｒ
                if (baseData.purpose == 2 && baseData.rarity == 1)
                {
                }
            }
			else if ( phase == 3 )
			{
                //　４回目のソート ＳＲ同名武器
                if (baseData.familia == SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear).familia &&
                    baseData.rarity == 2)
                {
                    return true;
                }
			}
            else if (phase == 4)
			{
                // ５回目のソート ＳＲ素材リスト(ネクロマンサーの皮膚べルトのようなものは全部)
                if (baseData.rarity == 2)
                {
                    // 素材が同じ種類の時
                    if (baseData.type == SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear).type)
                    {
                        return true;
                    }
                    // レイピア等の素材の時
                    if((baseData.type > 110) && (baseData.type >= SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear).type))
                    {
                        return true;
                    }
                }
			}
            else if (phase == 5)
			{
                //　６回目のソート　ＳＲ素材リスト(ネクロマンサーの皮膚べルトのようなものは全部)
                if (baseData.rarity == 2)
                {
                    return true;
                }
			}
            else if (phase == 6)
            {
                //　７回目のソート　Ｒ素材の同名
                if (baseData.familia == SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear).familia &&
                    baseData.rarity == 1)
                {
                    return true;
                }
            }
            else if ( phase == 7 )
            {
                //　８回目のソート Ｒ素材リストの全部
                if (baseData.rarity == 1)
                {
                    // 素材が同じ種類の時
                    if (baseData.type == SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear).type)
                    {
                        return true;
                    }
                    // レイピア等の素材の時
                    if ((baseData.type > 110 ) && (baseData.type >= SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear).type ))
                    {
                        return true;
                    }
                }
            }
            else if( phase == 8 )
			{
                //　９回目のソート Ｒ素材リストの全部
                if ( baseData.rarity == 1)
                {
                    return true;
                }
			}
            return false;
		}
        private int[] upDateEquipHunter(SimJsonGearData gearData)
        {
            int[] ids = new int[SimParamManager.jsonDeckDatas.Length];
            for( int i = 0; i < SimParamManager.jsonDeckDatas.Length; ++i )
            {
                for( int j = 0; j < SimParamManager.jsonDeckDatas[i].hunterData.Length; ++j)
                {
                    if (SimParamManager.jsonDeckDatas[i].hunterData[j].weapon.uniqueId == gearData.uniqueId)
                    {
                        SimParamManager.jsonDeckDatas[i].hunterData[j].weapon = gearData;
                        ids[i] = i + 1;
                    }
                    else if (SimParamManager.jsonDeckDatas[i].hunterData[j].helmet.uniqueId == gearData.uniqueId)
                    {
                        SimParamManager.jsonDeckDatas[i].hunterData[j].helmet = gearData;
                        ids[i] = i + 1;
                    }
                    else if (SimParamManager.jsonDeckDatas[i].hunterData[j].armor.uniqueId == gearData.uniqueId)
                    {
                        SimParamManager.jsonDeckDatas[i].hunterData[j].armor = gearData;
                        ids[i] = i + 1;
                    }
                    else if (SimParamManager.jsonDeckDatas[i].hunterData[j].gauntlet.uniqueId == gearData.uniqueId)
                    {
                        SimParamManager.jsonDeckDatas[i].hunterData[j].gauntlet = gearData;
                        ids[i] = i + 1;
                    }
                }
            }
            return ids;
        }
        private void upDatePlayerHunter()
        {
        }
        private bool strengthButtonUpdate()
        {
            if(SimParamManager.strengthParameter.materialGear[0] == null)
            {
                return false;
            }
            if(SimParamManager.jsonHome.userParam.gold < SimParamManager.strengthParameter.needGold)
            {
                return false;
            }
            if (!StrengthLimitCheck())
            {
                return false;
            }
            return true;
        }
        private bool StrengthLimitCheck()
        {
            return true;
        }

        private SimJsonBreedMonsterData LimitSetBreedData()
        {
            SimJsonBreedMonsterData ret = null;
            ret = SimBreedLevelUtil.CreateBreedData(originBreedData_.id, GetLimitLevel());
            ret.exceedLimit = originBreedData_.exceedLimit;
            ret.skill = originBreedData_.skill;

            if(ret.level == originBreedData_.level)
            {
                //level下限
                ret.hp = originBreedData_.hp;
                ret.attack = originBreedData_.attack;
            }
            return ret;
        }

        private int GetLimitLevel()
        {
            SimJsonBreedMonsterData setData = SimBreedLevelUtil.CreateBreedData(originBreedData_.id, originBreedData_.level);
            setData.exp = originBreedData_.exp;
            int exceedLimit = originBreedData_.exceedLimit;
            if (exceedLimit >= SimBaseDataUtil.GetLevelBaseData(originBreedData_).maxLimitBreak)
            {
                //上限
                exceedLimit = SimBaseDataUtil.GetLevelBaseData(originBreedData_).maxLimitBreak;
            }
            setData.exceedLimit = exceedLimit;
            
            //現状の経験値で計算
            int nowLevel = SimBreedLevelUtil.getLevelExp_(setData, SimParamManager.strengthParameter.getExp);
            //超進化解放レベルにあわせて計算
            if(SimBreedLevelUtil.getLimitLevelMax(originBreedData_ , exceedLimit) > nowLevel)
            {
                return nowLevel;
            }
            //超進化解放レベルを返す
            return SimBreedLevelUtil.getLimitLevelMax(originBreedData_, exceedLimit );
        }
        private void SetMaterialGear()
        {
            _materialGears.Clear();
            
            foreach(var gear in SimParamManager.jsonEquipDatas.gear)
            {
                if(IsRandomMaterialSelect2(gear))
                {
                    SimMaterialGearInfo info = new SimMaterialGearInfo
                    {
                        exp = GetGearExp(SimBaseDataUtil.GetBaseData(gear), gear.level),
                        id = gear.id,
                        uniqueId = gear.uniqueId,
                    };
                    _materialGears.Add(info);
                }
            }
            
            randomMaterialGear_ = new SimJsonGearData[MATERIAL_MAX];
            
            if (isOrder_)
            {
                _materialGears.Sort((x, y) => y.exp - x.exp);
            }
            else
            {
                _materialGears.Sort((x, y) => x.exp - y.exp);
            }

            int id = 0;
            foreach(var material in _materialGears)
            {
                if(id >= MATERIAL_MAX)
                {
                    break;
                }
                randomMaterialGear_[id] =
                    SysArrayExtension.Find(SimParamManager.jsonEquipDatas.gear, p => p.uniqueId == material.uniqueId);
                ++id;
            }

            randomBreedData_ = SimBreedLevelUtil.CreateBreedData(originBreedData_.id, originBreedData_.level);
            randomBreedData_.exp = originBreedData_.exp;
            randomBreedData_.exceedLimit = originBreedData_.exceedLimit;
            foreach (var material in SimParamManager.strengthParameter.materialGear)
            {
                if (material == null) break;
                randomBreedData_.exp += GetGearExp(SimBaseDataUtil.GetBaseData(material), material.level);
            }

            id = 0;
            bool isMaterialGet = false;
            for (int index = 0; index < SimParamManager.strengthParameter.materialGear.Length; ++index)
            {
                if (SimParamManager.jsonHome.userParam.gold < SimParamManager.strengthParameter.needGold ||
                    randomMaterialGear_[id] == null)
                {
                    break;
                }
                if (IsRandomLevelMax(randomMaterialGear_[id], SimParamManager.strengthParameter.materialGear[index] == null))
                {
                    break;
                }

                if (SimParamManager.strengthParameter.materialGear[index] == null)
                {
                    isMaterialGet = true;
                    SimParamManager.strengthParameter.materialGear[index] = randomMaterialGear_[id];
                    ++id;
                }
            }
            view_.MaterialGearIconSetup();
            ExpCaluculation();
            ExpSetup();
            GoldSetup();
            
            view_.breedStrength.SetupStrength(LimitSetBreedData(),
                originBreedData_.level == SimBreedLevelUtil.getLevelExp_(LimitSetBreedData(), SimParamManager.strengthParameter.getExp) ? false : true,
                originBreedData_.exceedLimit,
                originBreedData_.level);
            addCallbackMaterialIcon();
            if(!isMaterialGet)
            {
                cmdRequest_ = SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("equip_random_none_text")).request;
            }
			else
			{
                view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate();
			}
        }
        private bool IsRandomLevelMax(SimJsonGearData materialGearData, bool isSet)
        {
            int nowLevel = SimBreedLevelUtil.getLimitLevelMax(originBreedData_, randomBreedData_.exceedLimit);
            int nextLevelExp = SimBreedLevelUtil.getLimitLevelExp(nowLevel - 1, SimBaseDataUtil.GetBaseData(originBreedData_).rarity);
            
            if (randomBreedData_.exp >= nextLevelExp)
            {
                return true;
            }
            
            if (isSet)
            {
                randomBreedData_.exp += GetGearExp(SimBaseDataUtil.GetBaseData(materialGearData), materialGearData.level);
            }
            return false;
        }

        bool IsRandomMaterialSelect2(SimJsonGearData gearData)
        {
            //同じゲーム内で複数必須素材の投入を防ぐ
            foreach (var info in _materialGears)
            {
                if(info == null)
                {
                    break;
                }
                if(gearData.uniqueId == info.uniqueId)
                {
                    return false;
                }
            }
            
            //複数素材の場合に同じ素材を投入しない
            foreach (var material in SimParamManager.strengthParameter.materialGear)
            {
                if (material == null) break;
                if (gearData.uniqueId == material.uniqueId)
                {
                    return false;
                }
            }
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);
            if (baseData.id == 1110000000 || baseData.id == 1130000000 || baseData.id == 1140000000 ||	//キロメンの付いている武器一覧
                baseData.id == 1010000000 || baseData.id == 1020000000 || baseData.id == 1030000000 )	//全武器
            {
                return false;
            }
            if(gearData.favorite)
            {
                return false;
            }
            if (checkEquipHunter(gearData) != null)
            {
                return false;
            }
            if( baseData.rarity > 2 && baseData.medal > 0 )
            {
                return false;
            }
            if( baseData.rarity > 3 && baseData.purpose != 5 )
            {
                return false;
            }
            if (gearData.awakeCount > 0)
            {
                return false;
            }
            if (gearData.exceedLimit > 0)
            {
                return false;
            }
            if(baseData.familia != KELORRIE_FAMILIA && baseData.purpose == 5)
            {
                return false;
            }
            if( (strengthCondition_ & SimStrengthDialogCondition.Frog ) == 0 &&
                baseData.familia == KELORRIE_FAMILIA)
            {
                if( (strengthCondition_ & SimStrengthDialogCondition.Rare) != 0 &&
                    baseData.rarity == 3 )
                {
                    return true;
                }
                return false;
            }
            if( (strengthCondition_ & SimStrengthDialogCondition.Rare) == 0 &&
                baseData.rarity == 3 && baseData.medal == 0 )
            {
                if( (strengthCondition_ & SimStrengthDialogCondition.Frog) != 0 &&
                    baseData.familia == KELORRIE_FAMILIA)
                {
                    return true;
                }
                return false;
            }
            if ((strengthCondition_ & SimStrengthDialogCondition.UnCommmon) == 0 &&
                baseData.rarity == 2)
            {
                if ((strengthCondition_ & SimStrengthDialogCondition.Frog) != 0 &&
                    baseData.familia == KELORRIE_FAMILIA)
                {
                    return true;
                }
                return false;
            }
            if ((strengthCondition_ & SimStrengthDialogCondition.Commmon) == 0 &&
                baseData.rarity == 1)
            {
                if ((strengthCondition_ & SimStrengthDialogCondition.Frog) != 0 &&
                    baseData.familia == KELORRIE_FAMILIA)
                {
                    return true;
                }
                return false;
            }
            
            return true;
        }
    }
}
