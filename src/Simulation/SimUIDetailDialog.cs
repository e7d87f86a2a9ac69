/*
 * Configures one detail dialog that shows either an ability plate or a burst plate, depending on
 * which Setup overload is called. The gear overload chooses by isAbility. The moncore-ability
 * overload shows the ability plate together with the moncore object. The base-data overload and
 * SetupForMoncoreBurst show the burst plate with the monster-burst icon and labels. Each path
 * activates one plate and deactivates the other, so the same dialog can be reused between calls.
 * Burst paths look up the icon sprite and burst labels by object name when they were not assigned,
 * and store what they find in the fields for later calls.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Simulation
{
	public class SimUIDetailDialog : MonoBehaviour
	{
	
	    [SerializeField]
	    private UILabel					_titleLabel;
	
	    [SerializeField]
	    private UILabel					_abilityTitleLabel1;
	    [SerializeField]
	    private UILabel					_abilityTitleLabel2;
	    [SerializeField]
	    private SimUIGearAbilityPlate	_abilityPlate;
	    
	    [SerializeField]
	    private SimUIGearBurstPlate		_burstPlate;
	    [SerializeField]
	    private UILabel					_burstLabel1;
	    [SerializeField]
	    private UILabel					_burstLabel2;
	    
	    [SerializeField]
	    private SimUIButton				_button;
	    [SerializeField]
	    private Animation				_animOpen;
	
	    [SerializeField]
	    private GameObject				_moncoreObj;
	    [SerializeField]
	    private UISprite				_gIconSprite;
	
	
	    public SimUIButton				okButton{get{return _button;}set{_button = value;}}
	    public Animation				animOpen{get{return _animOpen;}}
	
	    
	    /// <summary>
	    /// A null gearData returns with nothing changed. isAbility defaults to true, so callers
	    /// that omit it get the ability view, and passing false shows the gear-burst view instead.
	    /// </summary>
	    public void Setup( SimJsonGearData gearData, bool isAbility = true )
	    {
	        if ( gearData == null) return;
	        
	        // Only the moncore-ability overload turns this on, so hiding it here keeps a reused
	        // dialog from still showing it.
	        _moncoreObj.SetActive(false);
	        
	        if( isAbility )
	        {
	            _titleLabel.text = DRAROTEC.SysTextData.GetText("common_ability_detail");
	            _abilityPlate.gameObject.SetActive(true);
	            _burstPlate.gameObject.SetActive(false);
	            
	            // Both ability headings use the same key: "common_head_ability" when the gear's
	            // base data has type GEAR_TYPE_G_HEAD, otherwise "common_ability".
	            _abilityTitleLabel1.text = DRAROTEC.SysTextData.GetText(SimBaseDataUtil.GetBaseData(gearData).type == GameDef.GEAR_TYPE_G_HEAD?"common_head_ability":"common_ability");
	            _abilityTitleLabel2.text = DRAROTEC.SysTextData.GetText(SimBaseDataUtil.GetBaseData(gearData).type == GameDef.GEAR_TYPE_G_HEAD?"common_head_ability":"common_ability");
	            _abilityPlate.Setup(gearData);
	        }
	        else
	        {
	            _titleLabel.text = DRAROTEC.SysTextData.GetText("common_burst_detail");
	            _burstPlate.gameObject.SetActive(true);
	            _abilityPlate.gameObject.SetActive(false);
	            
	            // The sprite is searched for by name only when it was not set in the inspector,
	            // and the field stays null if no object has that name.
	            if(_gIconSprite == null)
	            {
	                if(GameObject.Find("spr_plate_title_gear") != null)
	                    _gIconSprite = GameObject.Find("spr_plate_title_gear").GetComponent<UISprite>();
	            }
	            _gIconSprite.spriteName = "spr_icon_gearburst";
	            // Unassigned labels are found by object name, using the same names as the two
	            // monster-burst paths.
	            if(_burstLabel1 == null)
	            {
	                _burstLabel1 = GameObject.Find("txt_gearburst1").GetComponent<UILabel>();
	            }
	            
	            if(_burstLabel2 == null)
	            {
	                _burstLabel2 = GameObject.Find("txt_gearburst2").GetComponent<UILabel>();
	            }
	            _burstLabel1.text = DRAROTEC.SysTextData.GetText("common_gearburst");
	            _burstLabel2.text = DRAROTEC.SysTextData.GetText("common_gearburst");
	            _burstPlate.Setup(gearData);
	        }
	    }
	    
	    /// <summary>
	    /// The arguments are not checked for null. The method turns the moncore object on and
	    /// passes both arguments to the ability plate under plain "common_ability" headings.
	    /// </summary>
	    public void Setup( List<SimJsonAbilityBaseData>	moncoreAbilityList, SimJsonMonsterBaseData	monsterData )
	    {
	        _moncoreObj.SetActive(true);
	        
	        _titleLabel.text = DRAROTEC.SysTextData.GetText("common_ability_detail");
	        _abilityPlate.gameObject.SetActive(true);
	        _burstPlate.gameObject.SetActive(false);
	
	        _abilityTitleLabel1.text = DRAROTEC.SysTextData.GetText("common_ability");
	        _abilityTitleLabel2.text = DRAROTEC.SysTextData.GetText("common_ability");
	        _abilityPlate.Setup( moncoreAbilityList, monsterData );
	    }
	    
	    /// <summary>
	    /// Burst details here come from base data rather than from gear, with the monster-burst
	    /// icon and the "equip_monster_burst" key. The moncore object keeps whatever state an
	    /// earlier call left.
	    /// </summary>
	    public void Setup( SimJsonGearBurstBaseData	gearBurstBaseData )
	    {
	        _titleLabel.text = DRAROTEC.SysTextData.GetText("common_monster_burst_detile");
	        _burstPlate.gameObject.SetActive(true);
	        _abilityPlate.gameObject.SetActive(false);
	        
	        if(_gIconSprite == null)
	        {
	            if(GameObject.Find("spr_plate_title_gear") != null)
	                _gIconSprite = GameObject.Find("spr_plate_title_gear").GetComponent<UISprite>();
	        }
	        _gIconSprite.spriteName = "spr_icon_monsterburst";
	        
	        if(_burstLabel1 == null)
	        {
	            _burstLabel1 = GameObject.Find("txt_gearburst1").GetComponent<UILabel>();
	        }
	        
	        if(_burstLabel2 == null)
	        {
	            _burstLabel2 = GameObject.Find("txt_gearburst2").GetComponent<UILabel>();
	        }
	        _burstLabel1.text = DRAROTEC.SysTextData.GetText("equip_monster_burst");
	        _burstLabel2.text = DRAROTEC.SysTextData.GetText("equip_monster_burst");
	        _burstPlate.Setup( gearBurstBaseData );
	    }
	    
	    /// <summary>
	    /// This gives the same view as the base-data overload but hands the name class to the
	    /// plate's SetupForMonsterBurst.
	    /// </summary>
	    public void SetupForMoncoreBurst( GearBurstBaseNameClass	monsterBurstClass )
	    {
	        _titleLabel.text = DRAROTEC.SysTextData.GetText("common_monster_burst_detile");
	        _burstPlate.gameObject.SetActive(true);
	        _abilityPlate.gameObject.SetActive(false);
	        
	        if(_gIconSprite == null)
	        {
	            if(GameObject.Find("spr_plate_title_gear") != null)
	                _gIconSprite = GameObject.Find("spr_plate_title_gear").GetComponent<UISprite>();
	        }
	        _gIconSprite.spriteName = "spr_icon_monsterburst";
	        
	        if(_burstLabel1 == null)
	        {
	            _burstLabel1 = GameObject.Find("txt_gearburst1").GetComponent<UILabel>();
	        }
	        
	        if(_burstLabel2 == null)
	        {
	            _burstLabel2 = GameObject.Find("txt_gearburst2").GetComponent<UILabel>();
	        }
	        _burstLabel1.text = DRAROTEC.SysTextData.GetText("equip_monster_burst");
	        _burstLabel2.text = DRAROTEC.SysTextData.GetText("equip_monster_burst");
	        _burstPlate.SetupForMonsterBurst( monsterBurstClass );
	    }
	}
}
