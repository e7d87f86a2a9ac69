/*
 * Drives one inventory icon for a gear, monster or breed monster. A Setup overload resolves base
 * data, then setupCore_ picks the frame, base, attribute, equip and awake sprites, the portrait
 * texture, the rarity material and the relic and crest effects. Every frame, Update cycles the
 * overlay label through each flag set in showLabel with short fades, pulses the new marker and
 * syncs the orb panel. All of this runs off the shared real-time clock, so every icon computes the
 * same phase. The boolean properties touch their sprite or object only when the value changes,
 * which is why Awake hides all of them first to match their false defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{

public class SimUIGearIcon : MonoBehaviour
{
	/// <summary>
	/// Bit flags that can be combined in showLabel; updateLabel_ shows the set ones in turn. Bit
	/// value 1 is unused, so the scan starts at Level.
	/// </summary>
	[Flags]
	public enum IconLabel
	{
		None = 0,
		Level = 2,
		HP = 4,
		Power = 8,
		Critical = 16,
		Rarity = 32,
		AttributeAttack = 64,
		AttributeDefence = 128,
		Arousal = 256,
		Classes = 512,
		Family = 1024,
		Gold = 2048,
		HunterMedal = 4096,
		ExceedLimit = 8192,
		Pieces = 16384,
		MonsterLevel = 32768,
		Percent = 65536,
		Count = 131072,
		/// <summary>
		/// Min and Max bound the shift loop in updateLabel_; a flag above Count is never shown
		/// unless Max moves with it.
		/// </summary>
		Min = Level,
		Max = Count,
	}

	/// <summary>
	/// None is -1 so the real reasons count up from 0.
	/// </summary>
	public enum LackLabel
	{
		None = -1,
		Sacrifice,
		Level,
		Awake,
		ExceedLimit,
	}
	/// <summary>
	/// Last reason written to _labelLack; SetLackLabel compares against it to skip reloading the
	/// same text.
	/// </summary>
	private LackLabel lackLabel_ = LackLabel.None;
	
	/// <summary>
	/// Rainbow and Silver show _goReward, the Get variants show _goRewardGet, and None hides both.
	/// </summary>
	public enum RewardIcon
	{
		None = 0,
		RewardRainbow = 1,
		RewardGetRainbow = 2,
		RewardSilver = 3,
		RewardGetSilver = 4,
	}

    /// <summary>
    /// Chooses the formula used by the Percent label in showCurrentLabel_.
    /// </summary>
    public enum RateType
    {
        None = -1,
        Normal,
        OrbSlotStr,
        OrbSlotEx,
    }

    public SimUIButton	button {
		get {
			return _button;
		}
	}

    /// <summary>
    /// The setter goes through updateSelection_, so the badge only toggles when the value crosses
    /// between zero-or-less and positive.
    /// </summary>
    public int	selection {
		get {
			return selection_;
		}
		set {
			updateSelection_( value );
		}
	}

    public bool isNew
    {
        get
        {
            return isNew_;
        }
        set
        {
            // Compared first so the sprite is toggled only on a real change; Awake hides it so the
            // scene matches the false default.
            if( isNew_ != value )
            {
                _spriteNew.enabled = value;
                isNew_ = value;
            }
        }
    }
    private bool isNew_;

    public bool isEquip
    {
        get
        {
            return isEquip_;
        }
        set
        {
            if( isEquip_ != value )
            {
                _spriteEquipMark.enabled = value;
                isEquip_ = value;
            }
        }
    }
    private bool isEquip_;

    public bool isFavorite {
		get {
			return isFavorite_;
		}
		set {
			if( isFavorite_ != value ) {
				_objectFavorite.SetActive( value );
				isFavorite_ = value;
			}
		}
	}
	private bool isFavorite_;


	public bool isLack {
		get {
			return isLack_;
		}
		set {
			if( isLack_ != value ) {
				_objectLack.SetActive( value );
				isLack_ = value;
			}
		}
	}
	private bool isLack_;

	public bool isBase {
		get {
			return isBase_;
		}
		set {
			if( isBase_ != value ) {
				_objectStrengthBase.SetActive(  value );
				isBase_ = value;
			}
		}
	}
	private bool isBase_;

	/// <summary>
	/// The setter only records the request in isOrb_; the getter returns isCurrentOrb_, which
	/// updateOrb_ syncs on the next Update, so a read right after a write can still see the old
	/// value.
	/// </summary>
	public bool isOrb {
		get {
			return isCurrentOrb_;
		} 
		set {
			isOrb_ = value;
		}
	}
	private bool isOrb_;
	private bool isCurrentOrb_;
	
	private int level_;

	public SimJsonGearData gearData {
		get {
			return gearData_;
		}
	}

	public SimJsonGearBaseData gearBaseData {
		get {
			return gearBaseData_;
		}
	}
	public SimJsonMonsterBaseData monsterBaseData {
		get {
			return monsterBaseData_;
		}
	}

	public SimJsonBreedMonsterData breedData {
		get {
			return breedData_;
		}
	}

	private bool isSecret_;

	/// <summary>
	/// Seconds each flagged label stays up. It is static, so changing it alters the cycle of every
	/// icon; updateLabel_ clamps it to at least 0.01.
	/// </summary>
	public static float	CountTime = 1.5f;

	public SimUIGearIcon.IconLabel	showLabel {
		get {
			return showLabel_;
		}
		set {
			showLabel_ = value;
		}
	}
	private SimUIGearIcon.IconLabel	showLabel_;

	/// <summary>
	/// showLabel_ as of the last rebuild of showLabels_; a mismatch makes updateLabel_ rebuild the
	/// list.
	/// </summary>
	private SimUIGearIcon.IconLabel	currentShowLabel_;
	/// <summary>
	/// Flags set in currentShowLabel_ in ascending bit order, which is also the display order.
	/// </summary>
	private List<SimUIGearIcon.IconLabel>	showLabels_ = new List<IconLabel>();

	/// <summary>
	/// Label currently drawn; OnEnable redraws it.
	/// </summary>
	private SimUIGearIcon.IconLabel	currentLabel_;
	/// <summary>
	/// Real time in seconds since startup. updateLabel_ refreshes it and updateNew_ reuses it in
	/// the same frame, so Update must call them in that order.
	/// </summary>
	private float	counter_;
	/// <summary>
	/// Length in seconds of the fade-in and the fade-out at each end of a label's turn.
	/// </summary>
	private float	AlphaRange = 0.075f;
	
	/// <summary>
	/// Seconds for one half of the new-marker pulse; a full cycle in updateNew_ takes twice this.
	/// </summary>
	private float	AlphaRangeNew = 0.8f;
	private float	AlphaMinNew = 0.1f;
	private float	AlphaMaxNew = 1.0f;

	private int	selection_;
	
	private bool	moncore_;
	private SimJsonGearData	gearData_;
	private SimJsonGearBaseData	gearBaseData_;
	private SimJsonMonsterBaseData	monsterBaseData_;
	private SimJsonBreedMonsterData	breedData_;
	/// <summary>
	/// True when gearData_ was built from an id and level rather than passed in. The Level label
	/// then leaves out the level cap.
	/// </summary>
	private bool temporaryGearData_;

	/// <summary>
	/// Display facts gathered by getIconInfo_. attribute and type are -1 when the matching sprite
	/// must stay hidden.
	/// </summary>
	private class IconInfo
	{
		public int rarity;
		public int commonId;
		public int attribute;
		public int type;
		public int affectId;
		public bool breed;
	}
	private IconInfo	iconInfo_;

	/// <summary>
	/// Highest attack and defence attribute of gearData_, filled by setupCore_. They are reset to
	/// the invalid attribute and 0 when there is no gear data.
	/// </summary>
	private int	attributeAttackId_;
	private int	attributeAttackNum_;
	private int	attributeDefenceId_;
	private int	attributeDefenceNum_;

	public int	attributeAttackNum {
		get {
			return attributeAttackNum_;
		}
	}
	public int	attributeDefenceNum {
		get {
			return attributeDefenceNum_;
		}
	}

	/// <summary>
	/// Monster base data takes precedence, and getIconInfo_ fills it for gears too. Only without it
	/// does a weapon report its attack attribute and a guard its defence attribute; anything else
	/// reports the invalid attribute.
	/// </summary>
	public int	attributeId {
		get {
			if( monsterBaseData != null ) {
				return monsterBaseData.property;
			}
			if( gearData != null ) {
                if (SimHunterUtil.IsWeapon(gearData.id))
                {
				    return attributeAttackId_;
                }
                else if (SimHunterUtil.IsGuard(gearData.id))
                {
                    return attributeDefenceId_;
                }
			}
			return GameDef.ATTRIBUTE_INVALID;
		}
    }

	[SerializeField]
	private	UISprite	_spriteBase;
	[SerializeField]
	private	UISprite	_spriteFrame;
	[SerializeField]
	private	UISprite	_spriteAttrinbute;

	[SerializeField]
	private	UISprite	_spriteNew;

	[SerializeField]
	private	UISprite	_spriteEquip;
	[SerializeField]
	private	UITexture	_texMonster;
	[SerializeField]
	private	SimUITextureLoader	_texLoaderMonster;

	[SerializeField]
	private	UILabel	_labelNumber;
	[SerializeField]
	private	UILabel	_labelWord;

	[SerializeField]
	private	SimUIButton	_button;

	[SerializeField]
	private	UILabel	_labelSelection;
	[SerializeField]
	private	UISprite	_spriteSelection;
	[SerializeField]
	private	UISprite	_spriteEquipMark;

	[SerializeField]
	private	UILabel	_labelAttributeSmall;
	[SerializeField]
	private	UISprite	_spriteAttributeSmall;
	
	[SerializeField]
	private	UISprite	_spriteAwake;

	[SerializeField]
	private	UISprite	_spriteMax;
	
	[SerializeField]
	private	GameObject	_objectFavorite;

	[SerializeField]
	private	UISprite	_spriteEquipTarget;

	[SerializeField]
	private	UISprite	_spriteEquipBG;
	
	[SerializeField]
	private	GameObject	_goReward;
	[SerializeField]
	private	GameObject	_goRewardGet;
	[SerializeField]
	private	UISprite	_spriteReward;
	[SerializeField]
	private	UISprite	_spriteRewardGet;

	/// <summary>
	/// Both roots are set on every call, so switching between a plain and a Get variant hides the
	/// other one. Only the sprite of the root being shown is renamed.
	/// </summary>
	public SimUIGearIcon.RewardIcon rewardIcon {
		get {
			return rewardIcon_;
		}
		set {
			rewardIcon_ = value;
			
			_goReward.SetActive( value == RewardIcon.RewardRainbow || value == RewardIcon.RewardSilver );
			_goRewardGet.SetActive( value == RewardIcon.RewardGetRainbow || value == RewardIcon.RewardGetSilver );
			switch( value ){
				case RewardIcon.RewardRainbow:
					_spriteReward.spriteName = "spr_icon_rainbow_gear";
					break;
				case RewardIcon.RewardGetRainbow:
					_spriteRewardGet.spriteName = "spr_icon_rainbow_gear_get";
					break;
				case RewardIcon.RewardSilver:
					_spriteReward.spriteName = "spr_icon_silver_gear";
					break;
				case RewardIcon.RewardGetSilver:
					_spriteRewardGet.spriteName = "spr_icon_silver_gear_get";
					break;
			}
		} 
	}
	private RewardIcon rewardIcon_;
	
	[SerializeField]
	private	GameObject	_objectLack;

	[SerializeField]
	private GameObject	_objectStrengthBase;

	[SerializeField]
	private UISprite	_spriteGoldMedal;
	[SerializeField]
	private UILabel	_labelWordGoldMedal;
	/// <summary>
	/// Group that activateLabel_ turns on; each value enables its own label and sprite and disables
	/// the rest.
	/// </summary>
	enum LabelDisplayType
	{
		None = 0,
		Number,
		Word,
		Attribute,
		Medal,
	}

	/// <summary>
	/// _materialUnder5 is used for rarity 5 and below, and _materialOver6 for higher rarities
	/// together with _texEffectOver6.
	/// </summary>
	[SerializeField]
	private	Material	_materialUnder5;
	[SerializeField]
	private Material	_materialOver6;
	[SerializeField]
	private SimUITextureLoader	_texEffectOver6;

	[SerializeField]
	private UILabel _labelLack;

	[SerializeField]
	private GameObject	_goOrb;
	[SerializeField]
	private UISprite[]	_orbSprite;

	[SerializeField]
	private GameObject	_goBreed;

	/// <summary>
	/// エフェクト：ギフトオブゴッド
	/// </summary>
	[SerializeField]
	private GameObject	_goEffGenesis;

    /// <summary>
    /// エフェクト：ギフトオブゴッド（squareボタン押下状態）
    /// </summary>
    [SerializeField]
    private GameObject _goEffGenesisOff;

	/// <summary>
	/// エフェクト：古のレリック (禁忌以降かどうか)
	/// </summary>
	[SerializeField]
	private GameObject _goEffRelics;

	[SerializeField]
	private UILabel _labelGeneral;
	
	/// <summary>
	/// A percentage, set to 100 by Initialize; the Percent label multiplies it by 0.01.
	/// </summary>
	public int	targetRate {
		get {
			return targetRate_;
		}
		set {
			targetRate_ = value;
		}
	}
	private int	targetRate_;

    public SimUIGearIcon.RateType rateType
    {
        get
        {
            return rateType_;
        }
        set
        {
            rateType_ = value;
        }
    }
    private SimUIGearIcon.RateType rateType_;

	/// <summary>
	/// Extra factor used only in the OrbSlotStr formula; Initialize sets it to 1.0.
	/// </summary>
	public float	targetBonus {
		get {
			return targetBonus_;
		}
		set {
			targetBonus_ = value;
		}
	}
	private float	targetBonus_;

	/// <summary>
	/// An empty string hides the label and clears its text; any other value shows it.
	/// </summary>
	public string labelGeneral {
		get {
			return _labelGeneral.text;
		} 
		set {
			if( value != string.Empty ){
				_labelGeneral.enabled = true;
				_labelGeneral.text = value;
			} else {
				_labelGeneral.enabled = false;
				_labelGeneral.text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Shown as ×count by the Count label and read each time that label is redrawn.
	/// </summary>
	public int	count
	{
		get{ return count_; }
		set{ count_ = value; }
	}
	private int	count_;

	/// <summary>
	/// Resets the overlay flags, button state, reward mark and Percent inputs to their defaults.
	/// Gear data is left as it is, because each Setup replaces it.
	/// </summary>
	public void	Initialize(){
		showLabel = SimUIGearIcon.IconLabel.None;
		selection = 0;
		isNew = false;
		isEquip = false;
		isFavorite = false;
		isLack = false;
		isBase = false;
		isOrb_ = false;

        // Enables, shows, undims and enables the collider of the shared button so that no state
        // from an earlier use carries over.
        button.isEnable = button.isDisplay = true;
        button.isDim = false;
        button.disableCollider = false;
		rewardIcon = RewardIcon.None;
		
		targetRate_ = 100;
		targetBonus_ = 1.0f;
		rateType_ = RateType.Normal;
	}

	// Use this for initialization
	void	Awake(){
		_spriteSelection.enabled = false;
		_labelSelection.enabled = false;
		_spriteNew.enabled = false;
		_spriteEquipMark.enabled = false;

		_objectFavorite.SetActive( false );
		_objectLack.SetActive( false );
		_objectStrengthBase.SetActive( false );

		_goOrb.SetActive( false );

		_goEffGenesis.SetActive( false );
		_goEffGenesisOff.SetActive( false );
		// When no reference is assigned in the inspector, the relic effect is looked up by its
		// child path under this object.
		if( _goEffRelics == null )
		{
			GameObject	effGameObj	= base.gameObject.transform.Find( "root/eff_god_02" )
										.gameObject;

			// 古のレリックエフェクトオブジェクトを取得
			if ( effGameObj != null )
			{
				_goEffRelics = effGameObj;
			}
		}
		if( _goEffRelics != null )
		{
			// 古のレリックエフェクトを初期非表示化
			_goEffRelics.SetActive( false );
		}

		_labelNumber.enabled = false;
		_labelWord.enabled = false;
		_labelAttributeSmall.enabled = false;
		_labelWordGoldMedal.enabled = false;
		_labelGeneral.enabled = false;
		_spriteAttributeSmall.enabled = false;
		_spriteMax.enabled = false;
		_spriteGoldMedal.enabled = false;

		// The crest effect has to be re-chosen whenever the button redraws, because which of its
		// two objects shows depends on _button.isDark.
		_button.onUpdateDisplay += ( int p )=>{
			updateEffectGenesis_();
		};
	}

	// モンスター用アイコンセット
	public void	Setup( SimJsonGearData gearData, bool isNew = false, bool moncore = false ){
		gearData_ = gearData;
		temporaryGearData_ = false;
		breedData_ = null;
		moncore_ = moncore;
        if (!moncore)
        {
		    setupCore_( gearData.id, gearData.level, isNew, gearData.awakeCount, false );
        }
        else
        {
		    setupCore_( gearData.id, gearData.moncoreLevel, isNew, gearData.awakeCount, false );
        }
		setOrbDisplay( gearData );
		// Cleared after setupCore_ has drawn a label, so the next updateLabel_ sees a change and
		// redraws for this gear.
		currentLabel_ = IconLabel.None;
	}

	// 武器種や防具種だけの情報で初期化
	public void	Setup( int itemId, bool isSecret = false, int level = 1, bool isNew = false, int awakeCount = 0 ){

		// 0にて 「?」を表示
		if( itemId == 0 ) {
			SetupSecret();
			return;
		}
		gearData_ = SimGearLevelUtil.CreateGearData( itemId, level );
		temporaryGearData_ = true;
		breedData_ = null;
		setupCore_( itemId, level, isNew, awakeCount, isSecret );
		setOrbDisplay(null);
	}

	// ブリードマンスター用アイコンセット
	public void	Setup( SimJsonBreedMonsterData breedData, bool isSecret = false, int awakeCount = 0  ) {
		breedData_ = breedData;
		// The egg id from the breed base data drives both the temporary gear record and
		// setupCore_, so the frame, portrait and rarity come from the egg item; the level and new
		// flag come from breedData.
		gearData_ = SimGearLevelUtil.CreateGearData( SimBaseDataUtil.GetBaseData(breedData_).eggId, breedData_.level );
		
		setupCore_( SimBaseDataUtil.GetBaseData(breedData_).eggId, breedData_.level, breedData_.isNew, awakeCount, isSecret );
		setOrbDisplay(null);
	}
	
	// 「？」表示用アイコンセット
	public void	SetupSecret() {
		isSecret_ = true;

		_texLoaderMonster.filename = "Assets/DLC/2DTextures/Monster_Icon_Default/mo_secret.png";
		_texMonster.material = null;

		_texEffectOver6.gameObject.SetActive( false );

		_goBreed.SetActive( false );

		_spriteBase.enabled =_spriteFrame.enabled = _spriteAttrinbute.enabled = _spriteEquip.enabled = _spriteEquipMark.enabled = false;
		_labelNumber.enabled = _labelWord.enabled = _labelAttributeSmall.enabled = _spriteAttributeSmall.enabled = false;
		_spriteNew.enabled = _spriteEquipBG.enabled = _spriteEquipTarget.enabled = _spriteAwake.enabled = false;
		_labelWordGoldMedal.enabled = _spriteGoldMedal.enabled = false;

		updateSelection_( -1 );
	}
	
	
	// 装備画面表示用アイコンセット
	public void	SetupEquipHunter( int hunterNo ){
		// hunterNo 0 to 2 pick the target sprite. Other numbers keep the previous sprite name but
		// still show both objects.
		if( hunterNo == 0 ) {
			_spriteEquipTarget.spriteName = "spr_player";
		} else if( hunterNo == 1 ) {
			_spriteEquipTarget.spriteName = "spr_sub1";
		} else if( hunterNo == 2 ) {
			_spriteEquipTarget.spriteName = "spr_sub2";
		}
		_spriteEquipBG.spriteName = "slc_equip_bg_main";
		_spriteEquipTarget.gameObject.SetActive( true );
		_spriteEquipBG.gameObject.SetActive( true );
	}
	
	// 魂の護石　：　装備画面表示用アイコンセット
	public void	SetupEquipMoncore(){
		_spriteEquipTarget.spriteName = "spr_equip_moncore_icon";
		_spriteEquipBG.spriteName = "slc_equip_bg_main";
		_spriteEquipTarget.gameObject.SetActive( true );
		_spriteEquipBG.gameObject.SetActive( true );
	}
	
	/// <summary>
	/// Reloads the localized text only when the reason changes, and always turns the lack overlay
	/// on. Passing None keeps the old text but still shows the overlay.
	/// </summary>
	public void SetLackLabel( LackLabel lackLabel ){
		if( lackLabel_ != lackLabel ){
			if( lackLabel == LackLabel.Sacrifice ){
				_labelLack.text = DRAROTEC.SysTextData.GetText( "icon_lack_sacrifice" );
			}else if ( lackLabel == LackLabel.Level ){
				_labelLack.text = DRAROTEC.SysTextData.GetText( "icon_lack_level" );
			}
			else if( lackLabel == LackLabel.Awake ){
				_labelLack.text = DRAROTEC.SysTextData.GetText( "icon_lack_awake" );
			}
			else if( lackLabel == LackLabel.ExceedLimit ){
				_labelLack.text = DRAROTEC.SysTextData.GetText( "icon_lack_exceed_limit" );
			}
			lackLabel_ = lackLabel;
		}
		isLack = true;
	}

	/// <summary>
	/// Turns the frame back on with an empty sprite name after SetupSecret has hidden it.
	/// </summary>
	public void	SetSecretPush() {
		_spriteFrame.enabled = true;
		_spriteFrame.spriteName = string.Empty;
	}
	
	// Setup共通処理
	void	setupCore_( int itemId, int level, bool isNew, int awakeCount, bool isSecret ) {
		isSecret_ = false;

		iconInfo_ = getIconInfo_( itemId );
		if( iconInfo_ == null ) {
			return;
		}

		_spriteFrame.enabled = _spriteBase.enabled = _spriteAttrinbute.enabled = true;

		// Rarity is zero-padded to two digits, so rarity 6 selects the frame and base names ending
		// in 06.
		_spriteFrame.spriteName = "spr_icon_monster_frame_" + iconInfo_.rarity.ToString( "D2" );

		_spriteBase.spriteName = "spr_icon_monster_base_" + iconInfo_.rarity.ToString( "D2" );
		_spriteAwake.spriteName = "spr_icon_awake";

		// attribute is -1 for gears, so only monsters and breed monsters show the large attribute
		// sprite; type is -1 for those, so only gears show the equip sprite.
		_spriteAttrinbute.enabled = (iconInfo_.attribute >= 0);
		if( _spriteAttrinbute.enabled ) {
			_spriteAttrinbute.spriteName = "spr_attribute_" + SimIconUtil.GetAttributePostFix( iconInfo_.attribute );
		}
		_spriteEquip.enabled = ( iconInfo_.type >= 0 );
		if( _spriteEquip.enabled ) {
			_spriteEquip.spriteName = SimIconUtil.GetEquipIconName( iconInfo_.type, iconInfo_.affectId );
		}
		
		if( isSecret ) {
			_texLoaderMonster.filename = "Assets/DLC/2DTextures/Monster_Icon_Default/mo_secret.png";
		} else {
			// The portrait name carries the base id padded to seven digits, so id 1234 gives
			// mo_0001234.
			_texLoaderMonster.filename = string.Format( "Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", iconInfo_.commonId );
		}

		 _goBreed.SetActive( iconInfo_.breed );

		// Rarity 6 and above swaps the material and feeds the same portrait to the effect loader.
		// Lower rarities clear the effect's file name as well as hiding it.
		if( iconInfo_.rarity <= 5 ) {
			
			_texMonster.material = _materialUnder5;
			// カラーエフェクトを消す
			_texEffectOver6.filename = null;
			_texEffectOver6.gameObject.SetActive( false );
		} else {
			_texMonster.material = _materialOver6;
			// エフェクトを生成
			_texEffectOver6.filename = _texLoaderMonster.filename;
			_texEffectOver6.gameObject.SetActive( true );
		}
		
		level_ = level;
		this.isNew = isNew;
		this.isEquip = isEquip;
		isFavorite = false;

		// -1 hides the selection badge.
		updateSelection_( -1 );		

		// Forces showLabels_ to be rebuilt and the current label to be redrawn for the new data.
		counter_ = 0.0f;
		updateLabel_( true );

		if( gearData_ != null ) {
			SimIconUtil.GetHighestAttributeAttack( gearData_, out attributeAttackId_, out attributeAttackNum_ );
			SimIconUtil.GetHighestAttributeDefence( gearData_, out attributeDefenceId_, out attributeDefenceNum_ );

            // 禁忌M
			if( SimBaseDataUtil.GetBaseData(gearData_).awake.Length >= 2 &&
                SimBaseDataUtil.GetBaseData(gearData_).awake[ 1 ].isUltra ) {
				_spriteAwake.spriteName = "spr_icon_awake_02";
			}
		} else {
			attributeAttackId_ = attributeDefenceId_ = GameDef.ATTRIBUTE_INVALID;
			attributeAttackNum_ = attributeDefenceNum_ = 0;
		}

        // 禁忌L
        if (awakeCount > 1)
        {
            _spriteAwake.spriteName = "spr_icon_awake_03";
        }

		// The awake mark appears only when awakeCount is at least 1.
		_spriteAwake.enabled =  awakeCount > 0;
		
		_spriteEquipTarget.gameObject.SetActive( false );
		_spriteEquipBG.gameObject.SetActive( false );

		if( gearBaseData_ != null ) {
			gearBaseData_ = SimBaseDataUtil.GetGearBaseData( itemId );
		}
		// Both effects depend on the data just loaded, so they are refreshed last.
		updateEffectGenesis_();
		updateEffectRelics();
	}

	/// <summary>
	/// Only gear whose class is UapDeck gets the crest effect. The button's dark state picks the
	/// normal or the pressed object, so at most one of them is active.
	/// </summary>
	void updateEffectGenesis_()
	{
		bool	playEffect	= gearBaseData_ != null &&
							  gearBaseData_.classis == (int)SimBaseDataUtil.Classis.UapDeck &&
							  !_button.isDark;
		// 紋章装備
		if( _goEffGenesis != null )
		{
			_goEffGenesis.SetActive( playEffect );
		}
		// 紋章装備 squareボタン押下状態
		if( _goEffGenesisOff != null )
		{
			_goEffGenesisOff.SetActive( gearBaseData_ != null && 
										gearBaseData_.classis == (int)SimBaseDataUtil.Classis.UapDeck && 
										_button.isDark);
		}
	}

	/// <summary>
	/// Turns the relic effect on for rarity-7 gear and for the five listed classes, and off
	/// otherwise or when there is no gear data. Breed icons carry a temporary gearData_, so they go
	/// through the same test.
	/// </summary>
	void updateEffectRelics()
	{
		// 古のレリック
		if( _goEffRelics != null )
		{
			if( gearData_ != null )
			{
				if( SimBaseDataUtil.GetBaseData(gearData_).rarity == GameDef.RARITY_7 || SimBaseDataUtil.GetBaseData( gearData_ ).classis == (int)SimBaseDataUtil.Classis.Begin ||
					SimBaseDataUtil.GetBaseData( gearData_ ).classis == (int)SimBaseDataUtil.Classis.Love ||
					SimBaseDataUtil.GetBaseData( gearData_ ).classis == (int)SimBaseDataUtil.Classis.Utopia ||
					SimBaseDataUtil.GetBaseData( gearData_ ).classis == (int)SimBaseDataUtil.Classis.Lesktop ||
					SimBaseDataUtil.GetBaseData( gearData_ ).classis == (int)SimBaseDataUtil.Classis.Phantom )
				{
					_goEffRelics.SetActive( true );
				}
				else
				{
					_goEffRelics.SetActive( false );
				}
			}
			else
			{
				_goEffRelics.SetActive( false );
			}
		}
	}
	
	// 属性だけ個別で行いたいのでやってます。
	void	setAttribute_( int attributeId, int number ) {
		activateLabel_( LabelDisplayType.Attribute );

		_spriteAttributeSmall.spriteName = DRAROTEC.SysStringExtension.FormatString( "spr_attribute_{0}_s", SimIconUtil.GetAttributePostFix( attributeId ) );
		_spriteAttributeSmall.color = new Color32( 0xff, 0xff, 0xff, 0xff );
		
		_labelAttributeSmall.text = number.ToString();
		_labelAttributeSmall.color = new Color32( 0xff, 0xff, 0xff, 0xff );
	}

	/// <summary>
	/// Without gear data every orb slot shows off and the orb panel is requested hidden. Otherwise
	/// slot i mirrors orb i: a socketed orb shows on, a negative slot level shows no sprite, level
	/// 0 shows locked and higher levels show off. gearData.orb may hold no more entries than
	/// _orbSprite; sprites past its end keep their old names.
	/// </summary>
	private void	setOrbDisplay( SimJsonGearData gearData = null )
	{
		if( gearData == null ){
			foreach( UISprite sp in _orbSprite ){
				sp.spriteName = "spr_orb_off";
				isOrb = false;
			}
			return;
		}

		int i = 0;
		foreach( var orb in gearData.orb ){
			if( orb.uniqueId > 0 ){
				_orbSprite[ i ].spriteName = "spr_orb_on";
			} else {
				if( orb.slotLevel < 0 ){
					_orbSprite[ i ].spriteName = string.Empty;
				} else if( orb.slotLevel == 0 ){
					_orbSprite[ i ].spriteName = "spr_orb_lock";
				} else {
					_orbSprite[ i ].spriteName = "spr_orb_off";
				}
			}
			++i;
		}
	}

	// Update is called once per frame
	void	Update () {
		// 拡大率ゼロの場合は何もしない
		if( this.transform.localScale == Vector3.zero ) {
			return;
		}
		
		// updateLabel_ refreshes counter_, which updateNew_ reads next.
		updateLabel_();
		updateNew_();
		updateOrb_();
	}

	void    OnEnable(){
		showCurrentLabel_( currentLabel_ );
	}

	/// <summary>
	/// Rebuilds showLabels_ when forced or when showLabel has changed, then maps the real-time
	/// clock onto that list to pick the label and its alpha.
	/// </summary>
	void	updateLabel_( bool forceUpdate = false ) {
		if( forceUpdate == true || currentShowLabel_ != showLabel_ ) {
			currentShowLabel_ = showLabel_;
			showLabels_.Clear();
			// Shifts one bit at a time from Level up to Count, so labels appear in ascending flag
			// order no matter how they were combined.
			for( SimUIGearIcon.IconLabel displayLabel = IconLabel.Min; displayLabel <= IconLabel.Max; displayLabel = ( SimUIGearIcon.IconLabel )( ( int )displayLabel << 1 ) ) {
				if( ( currentShowLabel_ & displayLabel ) != IconLabel.None ) {
					showLabels_.Add( displayLabel );
				}
			}
		}

		SimUIGearIcon.IconLabel currentLabel = SimUIGearIcon.IconLabel.None;
		
		// With one label or none the alpha stays at 1, and an empty list leaves the label as None.
		float	alpha = 1.0f;
		counter_ = DRAROTEC.SysTime.realtimeSinceStartup;
		// Example: two flags and CountTime 1.5 give a 3.0 s cycle. At 10.0 s, exceedCount is 3,
		// exceedTime 1.0, the index 0 and currentDuration 1.0, so the first label shows at full
		// alpha.
		if( showLabels_.Count > 0 ) {
			var duration = Mathf.Max( CountTime, 0.01f );
			var totalTime = duration * showLabels_.Count;
			// どの時間に到達したか
			int exceedCount = ( int )( counter_ / totalTime );
			// 経過時間
			float exceedTime = counter_ - exceedCount * totalTime;
			// 現在表示している表現
			int currentIndex = ( int )( exceedTime / duration );
			// 要素数を超えてしまった場合（浮動小数点数だと、誤差が出る環境がある）
			if( currentIndex >= showLabels_.Count ) {
				currentIndex = showLabels_.Count - 1;
			}
			// 経過時間を全体から現在の表現分を減らし、現在の表現時間にあわせる
			float currentDuration = exceedTime - currentIndex * duration;
			// 表現が2種類以上ある場合は、フェードイン・フェードアウトを行う
			if( showLabels_.Count >= 2 ) {
				// Example: 0.03 s into a turn gives 0.03 / 0.075 = 0.4; at 1.48 s the fade-out
				// gives (1.5 - 1.48) / 0.075, about 0.27.
				if( currentDuration < AlphaRange ) {
					// フェードイン
					alpha = currentDuration / AlphaRange;
				}
				if( currentDuration >= ( duration - AlphaRange ) ) {
					// フェードアウト
					alpha = ( duration - currentDuration ) / AlphaRange;
				}
			}
			
			currentLabel = showLabels_[ currentIndex ];
		}
		
		// The text is redrawn only when the chosen label changes, while the alpha is applied every
		// frame.
		if( forceUpdate == true || currentLabel_ != currentLabel ) {
			currentLabel_ = currentLabel;
			showCurrentLabel_( currentLabel_ );
		}
		setLabelAlpha_( alpha );
	}
	
	/// <summary>
	/// Fills the overlay for one flag. Cases that need gear data and find none leave the previously
	/// active group as it was. Classes and Family fall back to monster base data, while Gold,
	/// HunterMedal, Pieces and ExceedLimit read gear base data directly, so they need a gear icon.
	/// </summary>
	void	showCurrentLabel_( SimUIGearIcon.IconLabel currentLabel ) {
		if( isSecret_ ) {
			return;
		}

		switch( currentLabel ) {
			case IconLabel.Level:
				// Max shows once the level reaches the cap at the highest exceed-limit stage.
				activateLabel_( LabelDisplayType.Word, gearData_ != null && gearData_.level >= SimGearLevelUtil.getLimitLevelMax( SimBaseDataUtil.GetBaseData(gearData_), SimBaseDataUtil.GetBaseData(gearData_).exceedLimitMax ) );
				_labelWord.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelWord.text = "Lv " + level_.ToString();
				if( gearData_ == null || temporaryGearData_ ) {
					break;
				}
				if( !moncore_ ) {
					_labelWord.text = "Lv " + level_.ToString() + "/" + SimGearLevelUtil.getLimitLevelMax( SimBaseDataUtil.GetBaseData(gearData_), gearData_.exceedLimit );
				} else {
					_labelWord.text = "Lv " + level_.ToString() + "/" + SimGearLevelUtil.getLimitMoncoreLevelMax( gearData_ );
				}
				// A level above the cap with no exceed-limit break is drawn in yellow.
				if( gearData_.level > SimGearLevelUtil.getLimitLevelMax( SimBaseDataUtil.GetBaseData(gearData_), 0 ) ) {
					_labelWord.color = new Color32( 0xff, 0xf4, 0x21, 0xff );
				}
				break;
			case IconLabel.HP:
				if( gearData_ == null ) {
					break;
				}
				activateLabel_( LabelDisplayType.Number );
				_labelNumber.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelNumber.text = "" + gearData_.hp;
				break;
			case IconLabel.Power:
				if( gearData_ == null ) {
					break;
				}
				activateLabel_( LabelDisplayType.Number );
				_labelNumber.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelNumber.text = "" + gearData_.power;
				break;
			case IconLabel.Critical:
				if( gearData_ == null ) {
					break;
				}
				activateLabel_( LabelDisplayType.Number );
				_labelNumber.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelNumber.text = gearData_.critical.ToString();
				break;
			case IconLabel.Rarity:
				activateLabel_( LabelDisplayType.Word );
				_labelWord.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelWord.text = "★" + iconInfo_.rarity.ToString();
				break;
			case IconLabel.AttributeAttack:
				setAttribute_( attributeAttackId_, attributeAttackNum_ );
				break;
			case IconLabel.AttributeDefence:
				setAttribute_( attributeDefenceId_, attributeDefenceNum_ );
				break;
			case IconLabel.Arousal:
				activateLabel_( LabelDisplayType.Word );
				_labelWord.enabled = true;
				_labelWord.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				if( gearData_ == null ) {
					break;
				}
				// Shows the awake count over the number of awake stages minus one. With an empty
				// awake array the localized prefix is dropped and the divisor reads 0.
				_labelWord.text = DRAROTEC.SysTextData.GetText( "equip_button_arousal" ) + " " + gearData_.awakeCount + "/" + (SimBaseDataUtil.GetBaseData(gearData_).awake.Length - 1 );
				if( (SimBaseDataUtil.GetBaseData(gearData_).awake.Length - 1 ) < 0 ) {
					_labelWord.text =  gearData_.awakeCount + "/0";
				}
				break;
			case IconLabel.Classes:
				activateLabel_( LabelDisplayType.Word );
				_labelWord.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelWord.text = ( gearBaseData_ != null ) ? gearBaseData_.classisText : monsterBaseData_.classisText;
				break;
			case IconLabel.Family:
				activateLabel_( LabelDisplayType.Word );
				_labelWord.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelWord.text = ( gearBaseData_ != null ) ? gearBaseData_.familiaText : monsterBaseData_.familiaText;
				break;
			case IconLabel.Gold:
				activateLabel_( LabelDisplayType.Medal );
				_labelWordGoldMedal.color = new Color32( 0xff, 0xf4, 0x21, 0xff );
				_labelWordGoldMedal.text = gearBaseData.price.ToString();
				_spriteGoldMedal.spriteName = "spr_icon_gold";
				_spriteGoldMedal.enabled = true;
				break;
			case IconLabel.HunterMedal:
				activateLabel_( LabelDisplayType.Medal );
				_labelWordGoldMedal.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelWordGoldMedal.text = gearBaseData.medal.ToString();
				_spriteGoldMedal.spriteName = "spr_icon_huntermedal";
				_spriteGoldMedal.enabled = true;
				break;
			case IconLabel.ExceedLimit:
				activateLabel_( LabelDisplayType.Word );
				_labelWord.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelWord.text = DRAROTEC.SysTextData.GetText( "icon_exceed_limit", gearData_.exceedLimit, gearBaseData_.exceedLimitMax );
				break;
			case IconLabel.Pieces:
				activateLabel_( LabelDisplayType.Medal );
				_labelWordGoldMedal.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				// Only one specific reward item counts as pieces; any other sell reward shows 0.
				_labelWordGoldMedal.text = ( gearBaseData.sellReward.itemId == 71000014 ) ? ( gearBaseData.sellReward.num ).ToString() : "0";
				_spriteGoldMedal.spriteName = "spr_icon_piece";
				_spriteGoldMedal.enabled = true;
				break;
			case IconLabel.MonsterLevel:
				// For breed monsters, Max shows once the level reaches the cap at the highest
				// limit break.
				activateLabel_( LabelDisplayType.Word, breedData_ != null && breedData_.level >= SimBreedLevelUtil.getLimitLevelMax( breedData_, SimBaseDataUtil.GetLevelBaseData( breedData_ ).maxLimitBreak ) );
				_labelWord.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				if( breedData_ != null ) {
					_labelWord.text = "Lv " + level_.ToString() + "/" + SimBreedLevelUtil.getLimitLevelMax( breedData_, breedData_.exceedLimit );
				} else {
					_labelWord.text = string.Empty;
				}
				if( breedData_ == null ) {
					break;
				}
				
				if( breedData_.level > SimBreedLevelUtil.getLimitLevelMax( breedData_, 0 ) ) {
					_labelWord.color = new Color32( 0xff, 0xf4, 0x21, 0xff );
				}
				break;
			case IconLabel.Percent:
				if( gearData_ == null ) {
					break;
				}
				activateLabel_( LabelDisplayType.Number );
				_labelNumber.color = new Color32( 0xff, 0xff, 0xff, 0xff );
                // Normal shows targetRate_ times 0.01. Example for OrbSlotStr: a rate of 20 with
                // targetRate_ 100, exceedLimit 2 and bonus 1.0 gives 20 × 1 × 3 × 1 = 60, shown as
                // 60.0%.
                float percent = targetRate_ * 0.01f;
                if (rateType_ == SimUIGearIcon.RateType.OrbSlotStr)
                {
                    percent = SimBaseDataUtil.GetBaseData(gearData_).orbSlotStrRate * (targetRate_ * 0.01f) * (gearData_.exceedLimit + 1) * targetBonus_;
                }
                else if (rateType_ == SimUIGearIcon.RateType.OrbSlotEx)
                {
                    percent = ((float)SimBaseDataUtil.GetBaseData(gearData_).orbSlotExRate) * ((float)(gearData_.exceedLimit + 1));
                }
                // Clamped so that no rate reads above 100.0%.
                if (percent > 100.0f)
                {
                    percent = 100.0f;
                }
                _labelNumber.text = percent.ToString("#0.0") + "%";
				break;
			case IconLabel.Count:
				activateLabel_( LabelDisplayType.Word );
				_labelWord.color = new Color32( 0xff, 0xff, 0xff, 0xff );
				_labelWord.text = "×" + count;
				break;
			// Hides every label group.
			case IconLabel.None:
			default:
				activateLabel_( LabelDisplayType.None );
				break;
		}
	}
	
	/// <summary>
	/// Each type leaves exactly one group enabled, and None hides all of them. The Max sprite
	/// follows isMax in every case, so callers that leave it out clear it.
	/// </summary>
	void	activateLabel_( LabelDisplayType type, bool isMax = false ) {
		switch( type ) {
			case LabelDisplayType.Number:
				_labelNumber.enabled = true;
				_labelWord.enabled = false;
				_labelAttributeSmall.enabled = false;
				_labelWordGoldMedal.enabled = false;
				_spriteAttributeSmall.enabled = false;
				_spriteMax.enabled = isMax;
				_spriteGoldMedal.enabled = false;
				break;
			case LabelDisplayType.Word:
				_labelNumber.enabled = false;
				_labelWord.enabled = true;
				_labelAttributeSmall.enabled = false;
				_spriteAttributeSmall.enabled = false;
				_labelWordGoldMedal.enabled = false;
				_spriteMax.enabled = isMax;
				_spriteGoldMedal.enabled = false;
				break;
			case LabelDisplayType.Attribute:
				_labelNumber.enabled = false;
				_labelWord.enabled = false;
				_labelAttributeSmall.enabled = true;
				_spriteAttributeSmall.enabled = true;
				_labelWordGoldMedal.enabled = false;
				_spriteMax.enabled = isMax;
				_spriteGoldMedal.enabled = false;
				break;
			case LabelDisplayType.Medal:
				_labelNumber.enabled = false;
				_labelWord.enabled = false;
				_labelAttributeSmall.enabled = false;
				_spriteAttributeSmall.enabled = false;
				_labelWordGoldMedal.enabled = true;
				_spriteMax.enabled = isMax;
				_spriteGoldMedal.enabled = true;
				break;
			case LabelDisplayType.None:
			default:
				_labelNumber.enabled = false;
				_labelWord.enabled = false;
				_labelAttributeSmall.enabled = false;
				_spriteAttributeSmall.enabled = false;
				_labelWordGoldMedal.enabled = false;
				_spriteMax.enabled = isMax;
				_spriteGoldMedal.enabled = false;
				break;
		}
	}
	
	/// <summary>
	/// Changes only the alpha and keeps each element's RGB, so the colours set by showCurrentLabel_
	/// survive the fade.
	/// </summary>
	void	setLabelAlpha_( float alpha ) {
		Color c = _labelWord.color;
		c.a = ( alpha );
		_labelWord.color = c;
		c = _spriteMax.color;
		c.a = ( alpha );
		_spriteMax.color = c;
		c = _spriteAttributeSmall.color;
		c.a = ( alpha );
		_spriteAttributeSmall.color = c;
		c = _labelAttributeSmall.color;
		c.a = ( alpha );
		_labelAttributeSmall.color = c;
		c = _labelNumber.color;
		c.a = ( alpha );
		_labelNumber.color = c;
		c = _spriteGoldMedal.color;
		c.a = ( alpha );
		_spriteGoldMedal.color = c;

		c = _labelWordGoldMedal.color;
		c.a = ( alpha );
		_labelWordGoldMedal.color = c;
	}

	/// <summary>
	/// Converts 0 to 1 into a byte with rounding; 0.5 gives 128.
	/// </summary>
	byte	alpha255_( float alpha ) {
		return ( byte )( alpha * 255.0f + 0.5f );
	}
	
	/// <summary>
	/// A triangle wave on counter_ with a 1.6 s period: the alpha rises from 0.1 to 1.0 over 0.8 s
	/// and falls back. Example: at 10.0 s the remainder is 0.4 and the alpha 0.9 × 0.5 + 0.1 =
	/// 0.55; at 10.4 s the remainder is 0.8, giving 1.0.
	/// </summary>
	void	updateNew_() {
		// 範囲内に収める
		var blinkCounter = counter_ / ( AlphaRangeNew * 2 );
		var currentCount = ( int )blinkCounter;
		var remainCount = counter_ - currentCount * ( AlphaRangeNew * 2 );
		if( remainCount > AlphaRangeNew ) {
			remainCount = ( AlphaRangeNew * 2 - remainCount );
		}
		
		var newAlpha = ( ( AlphaMaxNew - AlphaMinNew ) * ( remainCount / AlphaRangeNew ) + AlphaMinNew );
		var color = _spriteNew.color;
		color.a = newAlpha;
		_spriteNew.color = color;
	}


	/// <summary>
	/// Applies a pending isOrb change to _goOrb once, then records it in isCurrentOrb_, which the
	/// isOrb getter returns.
	/// </summary>
	void	updateOrb_() {
		if( isCurrentOrb_ != isOrb_ ) {
			_goOrb.SetActive( isOrb_ );
			isCurrentOrb_ = isOrb_;
		}
	}
	
	/// <summary>
	/// Classifies itemId and, as a side effect, loads base data into gearBaseData_ and
	/// monsterBaseData_. A missing record logs an error and returns null, and so does an unknown
	/// item type. Gears follow monsterId to their monster record; breed monsters go through their
	/// egg record to it.
	/// </summary>
	IconInfo	getIconInfo_( int itemId ) {
		SimItemType type = SimItemUtil.GetItemType( itemId );
		if( type == SimItemType.Gear ) {
			gearBaseData_ = SimBaseDataUtil.GetGearBaseData( itemId );
			if( gearBaseData_ == null ) {
				DRAROTEC.SysDebug.LogError( "GearId {0} basedata not found.", itemId );
				return null;
			}
			
			monsterBaseData_ = SimBaseDataUtil.GetMonsterBaseData( gearBaseData_.monsterId );
			if( monsterBaseData_ == null ) {
				DRAROTEC.SysDebug.LogError( "MonsterId {0} basedata not found.", gearBaseData_.monsterId );
				return null;
			}
			return new IconInfo() {
				rarity = gearBaseData_.rarity,
				commonId = SimItemUtil.GetItemBaseId( itemId ),
				attribute = -1,
				type = gearBaseData_.type,
				affectId = gearBaseData.affectId
			};
		} else if( type == SimItemType.Monster ) {
			monsterBaseData_ = SimBaseDataUtil.GetMonsterBaseData( itemId );
			if( monsterBaseData_ == null ) {
				DRAROTEC.SysDebug.LogError( "MonsterId {0} basedata not found.", itemId );
				return null;
			}
			return new IconInfo() {
				rarity = monsterBaseData_.rarity,
				commonId = SimItemUtil.GetItemBaseId( itemId ),
				attribute = monsterBaseData_.property,
				type = -1,
				affectId = 0
			};
		} else if( type == SimItemType.BreedMonster ) {
			SimJsonBreedMonsterBaseData breedBaseData = SimBaseDataUtil.GetBreedMonsterBaseDataEgg( itemId );
			if( breedBaseData == null ) {
				DRAROTEC.SysDebug.LogError( "BreedMonsterId {0} basedata not found.", itemId );
				return null;
			}
			
			monsterBaseData_ = SimBaseDataUtil.GetMonsterBaseData( breedBaseData.monsterId );
			if( monsterBaseData_ == null ) {
				DRAROTEC.SysDebug.LogError( "MonsterId {0} basedata not found.", breedBaseData.monsterId );
				return null;
			}
			return new IconInfo() {
				rarity = monsterBaseData_.rarity,
				commonId = SimItemUtil.GetItemBaseId( itemId ),
				attribute = monsterBaseData_.property,
				type = -1,
				affectId = 0,
				breed = true
			};
		}
		return null;
	}

	/// <summary>
	/// Toggles the badge only when crossing the zero boundary: zero or less hides it, a positive
	/// value shows it. The text is rewritten only for a new positive value that differs, so 2 to 3
	/// writes 3, while 3 to 0 hides the badge without touching the text.
	/// </summary>
	void	updateSelection_( int new_selection ) {
		if( new_selection <= 0 && selection_ > 0 ) {
			_spriteSelection.enabled = false;
			_labelSelection.enabled = false;
		} else if( new_selection > 0 && selection_ <= 0 ) {
			_spriteSelection.enabled = true;
			_labelSelection.enabled = true;
		}
		if( new_selection > 0 && new_selection != selection_ ) {
			_labelSelection.text = new_selection.ToString();
		}
		selection_ = new_selection;
	}

    /// <summary>
    /// Writes the localized already-selected text into the selection label without changing
    /// selection_ or the badge sprite.
    /// </summary>
    public void alreadySelect()
    {
		_labelSelection.enabled = true;
		_labelSelection.text = DRAROTEC.SysTextData.GetText( "alchemy_already_select" );
    }
}

} //Simulation
