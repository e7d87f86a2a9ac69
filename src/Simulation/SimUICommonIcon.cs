/*
 * Holds one pooled icon of a chosen kind (gear, monster, item, orb, gem, soul or recipe) under
 * this object, optionally wrapped in a capsule, and exposes values read from it for sorting,
 * filtering and sale prices. Most create and setup calls first hand every held icon back to
 * SimObjectPool through release_, take a new one parented to this transform, record its
 * GameObject, button and item type, then re-apply the depth offset. The depth property shifts
 * every child UIWidget by the change in offset, and release_ takes the offset back off before
 * icons are pooled. The sort properties switch on itemType_ and read data from whichever icon
 * field that type implies.
 */
using UnityEngine;
using DRAROTEC;

/**
 * @file  SimUICommonIcon.cs
 * @brief 共通アイコン
*/
namespace Simulation
{
  public class SimUICommonIcon : MonoBehaviour
  {
    #region private params
    /** カウント用表示ボーダー幅 */
    private const int COUNT_DISPLAY_BORDER = 1;

    /** カプセル化されているか */
    bool              capsuled_;

    /** 武器アイコン */
    SimUIGearIcon     gearIcon_;
    /** アイテムアイコン */
    SimUIItemIcon     itemIcon_;
    /** 珠アイコン */
    SimUIOrbIcon      orbIcon_;
    /** 玉アイコン */
    SimUIGemIcon      gemIcon_;
    /** 魂アイコン */
    SimUISoulIcon     soulIcon_;
    /** 封珠アイコン */
    SimUIRecipeIcon   recipeIcon_;
    /** カプセル用アイコン */
    SimUICapsuleIcon  capsuleIcon_;
    /** アイコンオブジェクト */
    GameObject        goIcon_;
    /** ボタンオブジェクト */
    SimUIButton       button_;
    /** アイテムの種別 */
    SimItemType       itemType_;

    /** ガチャクエスト情報 */
    SimJsonGachaQuestData       gachaQuestData_;
    /** 交配ペットデータ */
    SimJsonBreedMonsterData     breedData_;
    
    /// <summary>
    /// Offset currently added to every child UIWidget's depth; setupDepth_ and release_ rely on it
    /// matching what was actually applied, so change it only through the depth property.
    /// </summary>
    int depth_ = 0;
    #endregion

    #region public properties
    /** @property public SimUIButton button
     *  @brief アイコンについているボタン */
    public SimUIButton button
    {
      get { return button_; }
    }
    /** @property public SimUIGearIcon gearIcon
     *  @brief 武器アイコン */
    public SimUIGearIcon gearIcon
    {
      get { return gearIcon_; }
    }
    /** @property public SimUIItemIcon itemIcon
     *  @brief アイテムアイコン */
    public SimUIItemIcon itemIcon
    {
      get { return itemIcon_; }
    }
    /** @property public SimUIOrbIcon orbIcon
     *  @brief 珠アイコン */
    public SimUIOrbIcon orbIcon
    {
      get { return orbIcon_; }
    }
    /** @property public SimUIGemIcon gemIcon
     *  @brief 玉アイコン */
    public SimUIGemIcon gemIcon
    {
      get { return gemIcon_; }
    }
    /** @property public SimUISoulIcon soulIcon
     *  @brief 魂アイコン */
    public SimUISoulIcon soulIcon
    {
      get { return soulIcon_; }
    }
    /** @property public SimUICapsuleIcon capsuleIcon
     *  @brief カプセルアイコン */
    public SimUICapsuleIcon capsuleIcon
    {
      get { return capsuleIcon_; }
    }
    /** @property public SimUIRecipeIcon recipeIcon
     *  @brief 封珠アイコン */
    public SimUIRecipeIcon recipeIcon
    {
      get { return recipeIcon_; }
    }
    /** @property public SimItemType itemType
     *  @brief アイテムアイコンにセットされているアイテムのタイプ */
    public SimItemType itemType
    {
      get { return itemType_; }
    }
    /** @property public SimJsonGachaQuestData gachaQuestData
     *  @brief ガチャクエスト情報 */
    public SimJsonGachaQuestData gachaQuestData
    {
      // Must be assigned before getOrder is read for a Monster icon, since that case reads from
      // it.
      set { gachaQuestData_ = value; }
      get { return gachaQuestData_; }
    }
    /** @property public SimJsonBreedMonsterData breedData
     *  @brief 交配ペット情報 */
    public SimJsonBreedMonsterData breedData
    {
      // Must be assigned before level, hp, power or getOrder is read for a BreedMonster icon.
      set { breedData_ = value; }
      get { return breedData_; }
    }

    public int depth
    {
      set{
        // Applies only the difference, so repeated sets never stack: going from 5 to 3 adds -2 to
        // every child widget. depth_ is updated after the shift so the subtraction uses the old
        // value.
        setupDepth_(value-depth_);
        depth_ = value;
      }
      get{
        return depth_;
      }
    }

    #endregion

    /// <summary>
    /// Walks all UIWidgets below this object, inactive ones included, so widgets of hidden icons
    /// stay in step. A zero change skips the walk.
    /// </summary>
    void setupDepth_(int relative)
    {
      if (relative == 0) return;

      foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
      {
        w.depth += relative;
      }
    }

    #region public methods
    /** @brief オブジェクト解放（SimObjectPool.ReleaseCapsuleIcon内でしか呼んではいけない） */
    public void Release()
    {
      release_();
    }
    /** @brief 武器アイコン作成
     *  @return 武器アイコン */
    public SimUIGearIcon CreateGearIcon()
    {
      // With no gear icon held, everything is released and a fresh one is taken from the pool;
      // otherwise the held gear icon is reused in place and other held fields, such as a capsule,
      // are left alone.
      if (gearIcon_ == null)
      {
        release_();
        gearIcon_ = SimObjectPool.CreateGearIcon(transform);
      }
      else
      {
        // Removes the offset first so the setupDepth_(depth) below adds it back to a zero base
        // instead of on top of the offset already there.
        setupDepth_(-depth);
        gearIcon_.Initialize();
        gearIcon_.gameObject.SetActive(true);
      }
      goIcon_ = gearIcon_.gameObject;
      button_ = gearIcon_.button;
      itemType_ = SimItemType.Gear;
      // Applies the offset to every child widget, the gear icon's included, since it is parented
      // here.
      setupDepth_(depth);
      return gearIcon_;
    }

    /** @brief 仲間アイコン作成
    *  @return 仲間アイコン */
    public SimUIGearIcon CreateMonsterIcon()
    {
      SimUIGearIcon icon = CreateGearIcon();
      // CreateGearIcon set Gear; overwriting it afterwards makes the sort properties read
      // monsterBaseData instead of gear data.
      itemType_ = SimItemType.Monster;
      return icon;
    }
    /** @brief 交配用仲間アイコン作成
     *  @return 仲間アイコン */
    public SimUIGearIcon CreateBreedMonsterIcon()
    {
      SimUIGearIcon icon = CreateGearIcon();
      // With this type, level, hp, power and getOrder read breedData_ rather than the icon.
      itemType_ = SimItemType.BreedMonster;
      return icon;
    }
    /** @brief アイテムアイコン作成
     *  @return アイテムアイコン */
    public SimUIItemIcon CreateItemIcon()
    {
      // Releasing first returns any held icon, capsule included, and strips the depth offset from
      // their widgets before they go back to the pool.
      release_();
      itemIcon_ = SimObjectPool.CreateItemIcon(transform);
      goIcon_ = itemIcon_.gameObject;
      button_ = itemIcon_.button;
      itemType_ = SimItemType.Item;
      setupDepth_(depth);
      return itemIcon_;
    }
    /** @brief 珠アイコン作成
     *  @return 珠アイコン */
    public SimUIOrbIcon CreateOrbIcon()
    {
      release_();
      orbIcon_ = SimObjectPool.CreateOrbIcon(transform);
      goIcon_ = orbIcon_.gameObject;
      button_ = orbIcon_.button;
      itemType_ = SimItemType.Orb;
      setupDepth_(depth);
      return orbIcon_;
    }

    /** @brief 玉アイコン作成
     *  @return 玉アイコン */
    public SimUIGemIcon CreateGemIcon()
    {
      release_();
      gemIcon_ = SimObjectPool.CreateGemIcon(transform);
      goIcon_ = gemIcon_.gameObject;
      button_ = gemIcon_.button;
      itemType_ = SimItemType.Gem;
      setupDepth_(depth);
      return gemIcon_;
    }
    
    /** @brief 魂アイコン作成
     *  @return 魂アイコン */
    public SimUISoulIcon CreateSoulIcon()
    {
      release_();
      soulIcon_ = SimObjectPool.CreateSoulIcon(transform);
      goIcon_ = soulIcon_.gameObject;
      button_ = soulIcon_.button;
      itemType_ = SimItemType.Soul;
      setupDepth_(depth);
      return soulIcon_;
    }

    /** @brief 封珠アイコン作成
     *  @return 封珠アイコン */
    public SimUIRecipeIcon CreateRecipeIcon()
    {
      release_();
      recipeIcon_ = SimObjectPool.CreateRecipeIcon(transform);
      goIcon_ = recipeIcon_.gameObject;
      button_ = recipeIcon_.button;
      itemType_ = SimItemType.Recipe;
      setupDepth_(depth);
      return recipeIcon_;
    }

    /** @brief 任意のIDでアイコン作成
     *  @param [in]       itemId  対象アイテムのID
     *  @param [in, def=1]  level   仲間の場合はレベル、珠の場合は榴数
     *  @param [in, def=false]  isNew   未取得マークを表示するか
     *  @param [in, def=-1]num     所持数
     *  @param [in, def=0]type    タイプ
     */
    public void Setup(int itemId, int level=1, bool isNew=false, int num=-1, int type=0)
    {
      release_();

      // The type comes from the ID, except that a type argument of 9 forces a gem icon whatever
      // the ID gives.
      itemType_ = SimItemUtil.GetItemType(itemId);
      if (type == 9) itemType_ = SimItemType.Gem;

      // Each case takes the matching icon from the pool under this transform, fills it from the
      // ID, then records its GameObject and button.
      switch (itemType_)
      {
      case SimItemType.Monster:
      case SimItemType.BreedMonster:
      case SimItemType.Gear:
        gearIcon_ = SimObjectPool.CreateGearIcon(transform);
        goIcon_ = gearIcon_.gameObject;
        gearIcon_.Setup(itemId, false, level, isNew, 0);

        // num keeps its default -1 unless a count is given; only values of 1 or more set the count
        // and turn on the count label, so 0 shows no count.
        if (num >= 1)
        {
          gearIcon_.count = num;
          gearIcon_.showLabel |= SimUIGearIcon.IconLabel.Count;
        }
        button_ = gearIcon_.button;
        break;
      case SimItemType.Item:
        itemIcon_ = SimObjectPool.CreateItemIcon(transform);
        goIcon_ = itemIcon_.gameObject;
        // Item icons take the count directly, with -1 passed whenever num is below 1.
        itemIcon_.Setup(itemId, num >= 1 ? num : -1);
        button_ = itemIcon_.button;
        break;
      case SimItemType.Orb:
        orbIcon_ = SimObjectPool.CreateOrbIcon(transform);
        goIcon_ = orbIcon_.gameObject;
        // level is passed on to the orb icon here, while gems, souls and recipes ignore it.
        orbIcon_.Setup(itemId, level,true);

        if (num >= 1)
        {
          orbIcon_.number = num;
        }
        button_ = orbIcon_.button;
        break;
      case SimItemType.Gem:
        gemIcon_ = SimObjectPool.CreateGemIcon(transform);
        goIcon_ = gemIcon_.gameObject;
        gemIcon_.Setup(itemId);
        if (num >= 1)
        {
          gemIcon_.number = num;
        }
        button_ = gemIcon_.button;
        break;
      case SimItemType.Soul:
        soulIcon_ = SimObjectPool.CreateSoulIcon(transform);
        goIcon_ = soulIcon_.gameObject;
        soulIcon_.Setup(itemId);
        if (num >= 1)
        {
          soulIcon_.number = num;
        }
        button_ = soulIcon_.button;
        break;
      case SimItemType.Recipe:
        recipeIcon_ = SimObjectPool.CreateRecipeIcon(transform);
        goIcon_ = recipeIcon_.gameObject;
        recipeIcon_.Setup(itemId);
        if (num >= 1)
        {
          recipeIcon_.number = num;
        }
        button_ = recipeIcon_.button;
        break;
      // Unknown types return before setupDepth_; no icon is held and release_ already took the
      // offset off, so no widget carries it. itemType_ keeps the value GetItemType returned.
      default:
        DRAROTEC.SysDebug.LogError("Unknown Item ID:" + itemId);
        return;
      }
      
      setupDepth_(depth);
    }

    /** @brief 獲得不可モンスター 武器アイコン
     *  */
    public void SetupSecret()
    {
      // release_ leaves itemType_ at None and nothing here sets it, so the sort properties return
      // 0 and MatchAttribute returns false for this icon.
      release_();

      gearIcon_ = SimObjectPool.CreateGearIcon(transform);
      goIcon_ = gearIcon_.gameObject;
      gearIcon_.SetupSecret();
      button_ = gearIcon_.button;

      setupDepth_(depth);
    }

    /** @brief カプセルアイコン作成
     *  @param [in] itemId      カプセル内のアイテムのID (ただのアイテムなら0)
     *  @param [in] rarity      レアリティ */
    public void CreateCapsule(int itemId, int rarity)
    {
      /* カプセルアイコン */
      capsuleIcon_ = SimObjectPool.CreateCapsuleIcon(transform);
      // Receives the current goIcon_, so an icon must have been created first; with goIcon_ null
      // the SetActive call below throws.
      capsuleIcon_.Setup(goIcon_, itemId, rarity);
      // The inner icon stays hidden until PlayCapsuleEffect or OpenCapsule shows it again.
      goIcon_.SetActive(false);

      // Marks an effect as pending; PlayCapsuleEffect runs only while this is true.
      capsuled_ = true;
    }

    /** @brief カプセルアイコン作成（ギアセットガチャ用）
     *  @param [in] capsuleData      カプセルデータ */
    public void CreateGearSetCapsule(SimJsonGachaCapsuleData capsuleData)
    {
      /* カプセルアイコン */
      capsuleIcon_ = SimObjectPool.CreateCapsuleIcon(transform);
      // Gear-set capsules are built from capsuleData alone, so goIcon_ is neither passed in nor
      // hidden here.
      capsuleIcon_.SetupGearSet(capsuleData);

      capsuled_ = true;
    }
    /** @brief カプセル演出再生
     *  @param [in, def=false]         1フレームで終了させるフラグ */
    public void PlayCapsuleEffect(bool immediate=false)
    {
      // The effect plays at most once per capsule, since capsuled_ is cleared below; with no
      // capsule nothing happens.
      if (capsuleIcon_ == null)  return;
      if (!capsuled_)  return;

      if (goIcon_ != null)
      {
        // The inner icon is re-shown as the effect starts, and skipped for gear-set capsules that
        // have none.
        goIcon_.SetActive(true);
      }

      capsuleIcon_.PlayEffect(immediate);
      capsuled_ = false;
    }
    /** @brief カプセルを開ける */
    public void OpenCapsule()
    {
      if (goIcon_ != null)
      {
        // Moves the inner icon back under this object, resets its transform and shows it before
        // the capsule is returned to the pool; each step checks for null, so this also works
        // without a capsule.
        goIcon_.transform.parent = transform;
        goIcon_.transform.Initialize();
        goIcon_.SetActive(true);
      }

      if (capsuleIcon_ != null)
      {
        SimObjectPool.ReleaseCapsuleIcon(capsuleIcon_);
        capsuleIcon_ = null;
      }

      // Also cancels an effect that was pending but never played.
      capsuled_ = false;
    }

    /** @brief カプセル演出中か */
    public bool IsPlayingCapsuleEffect()
    {
      // Without a capsule there is nothing to play, so this reports false.
      if (capsuleIcon_ == null) return false;
      return capsuleIcon_.IsPlaying();
    }

    /** @brief 属性を判定する
     *  @param [in] 判定したいアトリビュート */
    public bool MatchAttribute(SimSortAttribute attributes)
    {
      // attributes is a bit set: element flags, bits from 8 up per purpose and bits from 16 up per
      // classis, compared against the data of whatever icon itemType_ names.
      switch (itemType_)
      {
      case SimItemType.Gear:
        // Gear passes only if its classis and purpose bits are both set, e.g. classis 2 needs bit
        // 18 and purpose 1 needs bit 9; then any selected element flag equal to its attributeId
        // accepts it.
        bool classis = ((1 << (16 + gearIcon_.gearBaseData.classis)) & (int)attributes) != 0;
        if (!classis)
        {
          return false;
        }
        bool job     = ((1 << ( 8 + gearIcon_.gearBaseData.purpose)) & (int)attributes) != 0;
        if (!job)
        {
          return false;
        }
        if ((attributes & SimSortAttribute.Fire) != 0 && gearIcon_.attributeId == 1)
        {
          return true;
        }
        if ((attributes & SimSortAttribute.Water) != 0 && gearIcon_.attributeId == 2)
        {
          return true;
        }
        if ((attributes & SimSortAttribute.Wood) != 0 && gearIcon_.attributeId == 3)
        {
          return true;
        }
        if ((attributes & SimSortAttribute.Light) != 0 && gearIcon_.attributeId == 4)
        {
          return true;
        }
        if ((attributes & SimSortAttribute.Dark) != 0 && gearIcon_.attributeId == 5)
        {
          return true;
        }
        // With no element match, the All value still accepts every gear whose ID is not one of the
        // six listed.
        if ( attributes == SimSortAttribute.All &&
             gearIcon_.gearData.id != 1010000000 &&
             gearIcon_.gearData.id != 1020000000 &&
             gearIcon_.gearData.id != 1030000000 &&
             gearIcon_.gearData.id != 1110000000 &&
             gearIcon_.gearData.id != 1130000000 &&
             gearIcon_.gearData.id != 1140000000)
        {
          return true;
        }
        return false;
      case SimItemType.Monster:
      case SimItemType.BreedMonster:
        // Monsters need both the bit at their property and the bit at 16 plus classis, e.g.
        // property 3 and classis 1 test bits 3 and 17.
        bool attribute  = ((1 << gearIcon_.monsterBaseData.property)          & (int)attributes) != 0;
        bool classis2   = ((1 << (16 + gearIcon_.monsterBaseData.classis))    & (int)attributes) != 0;
        return attribute && classis2;

      // Item, orb, gem, soul and recipe icons pass every filter.
      case SimItemType.Item:
        return true;
      case SimItemType.Orb:
        return true;
      case SimItemType.Gem:
        return true;
      case SimItemType.Soul:
        return true;
      case SimItemType.Recipe:
        return true;
      default:
        break;
      }
      // None and any unlisted type never match.
      return false;
    }
    #endregion

    #region public properties for Sort
    /** @property public int baseId
     *  @brief ソート用パラメーター ベースID */
    public int baseId
    {
      get
      {
        // Reads the ID from the data the type implies and maps it through GetItemBaseId; items and
        // other types give 0.
        switch (itemType_)
        {
        case SimItemType.Gear:
          return SimItemUtil.GetItemBaseId(gearIcon_.gearBaseData.id);
        case SimItemType.Monster:
        case SimItemType.BreedMonster:
          return SimItemUtil.GetItemBaseId(gearIcon_.monsterBaseData.monsterId);
        case SimItemType.Orb:
          return SimItemUtil.GetItemBaseId(orbIcon_.orbBaseData.id);
        case SimItemType.Gem:
          return SimItemUtil.GetItemBaseId(gemIcon_.gemBaseData.id);
        case SimItemType.Soul:
          return SimItemUtil.GetItemBaseId(soulIcon_.soulBaseData.id);
        case SimItemType.Recipe:
          return SimItemUtil.GetItemBaseId(recipeIcon_.orbBaseData.id);
        default:
          break;
        }
        return 0;
      }
    }

    /** @property public int kindForSort
     *  @brief ソート用パラメーター 種類 */
    public int kindForSort
    {
      get
      {
        int itemKind = 0;
        switch (itemType_)
        {
        case SimItemType.Gear:
          itemKind = SimItemUtil.GetItemKind(gearIcon_.gearBaseData.id);
          break;
        case SimItemType.Monster:
        case SimItemType.BreedMonster:
          itemKind = SimItemUtil.GetItemKind(gearIcon_.monsterBaseData.monsterId);
          break;
        case SimItemType.Orb:
          itemKind = SimItemUtil.GetItemKind(orbIcon_.orbBaseData.id);
          break;
        case SimItemType.Gem:
          itemKind = SimItemUtil.GetItemKind(gemIcon_.gemBaseData.id);
          break;
        case SimItemType.Soul:
          itemKind = SimItemUtil.GetItemKind(soulIcon_.soulBaseData.id);
          break;
        case SimItemType.Recipe:
          itemKind = SimItemUtil.GetItemBaseId(recipeIcon_.orbBaseData.id);

          break;
        default:
          break;
        }

        // Swaps the 100-109 and 110-119 bands so they sort in each other's place: 103 becomes 113
        // and 114 becomes 104; other values pass through unchanged.
        if (itemKind >= 100 && itemKind < 110)
        {
          itemKind += 10;
        }
        else if (itemKind >= 110 && itemKind < 120)
        {
          itemKind -= 10;
        }

        return itemKind;
      }
    }

    /** @property public int rarity
     *  @brief ソート用パラメーター レアリティ */
    public int rarity
    {
      get
      {
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearBaseData.rarity;
        case SimItemType.Monster:
        case SimItemType.BreedMonster:
          return gearIcon_.monsterBaseData.rarity;
        case SimItemType.Orb:
          return orbIcon_.orbBaseData.rarity;
        case SimItemType.Gem:
          return gemIcon_.gemBaseData.rarity;
        case SimItemType.Soul:
          return soulIcon_.soulBaseData.rarity;
        case SimItemType.Recipe:
          return recipeIcon_.orbBaseData.rarity;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int level
     *  @brief ソート用パラメーター Level */
    public int level
    {
      get
      {
        // Gear and orb levels come from the icon data, breed monsters from breedData_; monster,
        // gem, soul and recipe give 0.
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearData.level;
        case SimItemType.Monster:
          return 0;
        case SimItemType.BreedMonster:
          return breedData_.level;
        case SimItemType.Orb:
          return orbIcon_.orbData.level;
        case SimItemType.Gem:
          return 0;
        case SimItemType.Soul:
          return 0;
        case SimItemType.Recipe:
          return 0;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public long getOrder
     *  @brief ソート用パラメーター 管理ID(サーバーが付与するもの) */
    public long getOrder
    {
      get
      {
        // Monster reads gachaQuestData_ and BreedMonster reads breedData_, so each needs its data
        // assigned first; recipes and items give 0.
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearData.uniqueId;
        case SimItemType.Monster:
          return gachaQuestData_.getOrder;
        case SimItemType.BreedMonster:
          return breedData_.id;
        case SimItemType.Orb:
          return orbIcon_.uniqueId;
        case SimItemType.Gem:
          return 0;
        case SimItemType.Soul:
          return 0;
        default:
          break;
        }
        return 0;
      }
    }

    public int eventOrder
    {
      get
      {
        // Every listed type, and any other, returns 0.
        switch (itemType_)
        {
          case SimItemType.Item:
            return 0;
          case SimItemType.Gear:
            return 0;
          case SimItemType.Monster:
            return 0;
          case SimItemType.Orb:
            return 0;
          case SimItemType.Soul:
            return 0;
          case SimItemType.Recipe:
            return 0;
          case SimItemType.GearSet:
            return 0;
          case SimItemType.BreedMonster:
            return 0;
          case SimItemType.Degree:
            return 0;
          case SimItemType.Gem:
            return 0;
        }
        return 0;
      }
    }

    /** @property public int attributeAttack
     *  @brief ソート用パラメーター 属性攻撃力 */
    public int attributeAttack
    {
      get
      {
        // Only gear carries an attribute attack value; every other type sorts as 0.
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.attributeAttackNum;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int attributeDefence
     *  @brief ソート用パラメーター 属性防御 */
    public int attributeDefence
    {
      get
      {
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.attributeDefenceNum;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int critical
     *  @brief ソート用パラメーター 会心 */
    public int critical
    {
      get
      {
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearData.critical;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int hp
     *  @brief ソート用パラメーター HP体力 */
    public int hp
    {
      get
      {
        // Gear reads its own data while BreedMonster reads breedData_; others give 0.
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearData.hp;
        case SimItemType.BreedMonster:
          return breedData_.hp;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int power
     *  @brief ソート用パラメーター 攻撃力 */
    public int power
    {
      get
      {
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearData.power;
        case SimItemType.BreedMonster:
          return breedData_.attack;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int gearKind
     *  @brief ソート用パラメーター 武器種類 */
    public int gearKind
    {
      get
      {
        int kind = 0;
        // Gear maps its base type through GetSortGearKind and orbs map their parts through
        // orbGearKind; other types give 0.
        switch (itemType_)
        {
        case SimItemType.Gear:
          kind = gearIcon_.gearBaseData.type;
          return SimGearUtil.GetSortGearKind(kind);
        case SimItemType.Orb:
          return orbGearKind;
        default:
          break;
        }
        return 0;
      }
    }

    /// <summary>
    /// Reads orbIcon_ without a null check, so it must only be reached from gearKind's Orb case.
    /// </summary>
    private int orbGearKind
    {
      get
      {
        return SimGearUtil.GetSortOrbKind(orbIcon_.orbBaseData.parts);
      }
    }
    /** @property public int numPosession
     *  @brief ソート用パラメーター 所持数 */
    public int numPosession
    {
      get
      {
        // Gem and soul counts are the number Setup stored when num was 1 or more; other types give
        // 0.
        switch (itemType_)
        {
          case SimItemType.Gem:
            return gemIcon_.number;
          case SimItemType.Soul:
            return soulIcon_.number;
        }
        return 0;
      }
    }

    /** @property public int numerical
     *  @brief ソート用パラメーター 図鑑番号 */
    public int numerical
    {
      get
      {
        switch (itemType_)
        {
        case SimItemType.Monster:
          return gearIcon_.monsterBaseData.listNo;
        case SimItemType.BreedMonster:
          return gearIcon_.monsterBaseData.listNo;
        case SimItemType.Gear:
          return gearIcon_.monsterBaseData.listNo;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int beast
     *  @brief ソート用パラメーター 種族 */
    public int beast
    {
      get
      {
        // Monster, breed monster and soul classis values are all mapped through
        // GetClassisSortParameter before use.
        int kind = 0;
        switch (itemType_)
        {
          case SimItemType.Monster:
            kind = gearIcon_.monsterBaseData.classis;
            return SimMonsterUtil.GetClassisSortParameter(kind);
          case SimItemType.BreedMonster:
            kind = gearIcon_.monsterBaseData.classis;
            return SimMonsterUtil.GetClassisSortParameter(kind);
          case SimItemType.Soul:
            kind = soulIcon_.soulBaseData.classis;
            return SimMonsterUtil.GetClassisSortParameter(kind);
          default:
            break;
        }
        return 0;
      }
    }
    /** @property public int property
     *  @brief ソート用パラメーター 属性 */
    public int property
    {
      get
      {
        // Types built on the gear icon read its attributeId; orbs read property from their base
        // data.
        switch (itemType_)
        {
        case SimItemType.Monster:
          return gearIcon_.attributeId;
        case SimItemType.BreedMonster:
          return gearIcon_.attributeId;
        case SimItemType.Gear:
          return gearIcon_.attributeId;
        case SimItemType.Orb:
          return orbIcon_.orbBaseData.property;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int gold
     *  @brief 売却金額パラメータ 金額 */
    public int gold
    {
      get
      {
        // Gear reads the base price and orbs the price from their level data.
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearBaseData.price;
        case SimItemType.Monster:
          return gearIcon_.attributeId;
        case SimItemType.BreedMonster:
          return gearIcon_.attributeId;
        case SimItemType.Orb:
          return orbIcon_.orbLevelBaseData.price;
        default:
          break;
        }
        return 0;
      }
    }

    /** @property public int hunterMedal
     *  @brief 売却金額パラメータ ハンターメダル金額 */
    public int hunterMedal
    {
      get
      {
        // Gear reads the base medal value and orbs the one from their level data; others give 0.
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearBaseData.medal;
        case SimItemType.Orb:
          return orbIcon_.orbLevelBaseData.medal;
        default:
          break;
        }
        return 0;
      }
    }

    /** @property public int exceedLimit
     *  @brief ソート用パラメーター 限界突破 */
    public int exceedLimit
    {
      get
      {
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearData.exceedLimit;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int orbEquip
     *  @brief ソート用パラメーター 武器に装着されている宝珠数 */
    public int orbEquip
    {
      get
      {
        // Counts orb slots with a nonzero uniqueId, e.g. slots with IDs 5, 0 and 9 give 2.
        int count = 0;

        switch (itemType_)
        {
        case SimItemType.Gear:
          foreach (SimJsonOrbData orb in gearIcon_.gearData.orb)
          {
            if (orb.uniqueId != 0)
            {
              ++ count;
            }
          }
          return count;
        default:
          break;
        }
        return 0;
      }
    }
    /** @property public int awake
     *  @brief ソート用パラメーター 覚醒回数 */
    public int awake
    {
      get
      {
        switch (itemType_)
        {
        case SimItemType.Gear:
          return gearIcon_.gearData.awakeCount;
        default:
          break;
        }
        return 0;
      }
    }
    #endregion

    #region private methods
    /** @brief オブジェクトプールへの返却*/
    private void release_()
    {
      // Takes the offset off while the icons are still children, so pooled icons go back at their
      // base depths and the next create adds the offset exactly once.
      setupDepth_(-depth);
      if (gearIcon_ != null)
      {
        SimObjectPool.ReleaseGearIcon(gearIcon_);
        gearIcon_ = null;
      }
      if (itemIcon_ != null)
      {
        SimObjectPool.ReleaseItemIcon(itemIcon_);
        itemIcon_ = null;
      }
      if (orbIcon_ != null)
      {
        SimObjectPool.ReleaseOrbIcon(orbIcon_);
        orbIcon_ = null;
      }
      if (gemIcon_ != null)
      {
        SimObjectPool.ReleaseGemIcon(gemIcon_);
        gemIcon_ = null;
      }
      if (soulIcon_ != null)
      {
        SimObjectPool.ReleaseSoulIcon(soulIcon_);
        soulIcon_ = null;
      }
      if (recipeIcon_ != null)
      {
        SimObjectPool.ReleaseRecipeIcon(recipeIcon_);
        recipeIcon_ = null;
      }
      // The capsule is returned as well, so a release during a capsule effect drops it.
      if (capsuleIcon_ != null)
      {
        SimObjectPool.ReleaseCapsuleIcon(capsuleIcon_);
        capsuleIcon_ = null;
      }
      // Leaves type None, so the sort properties and MatchAttribute fall to their defaults until
      // the next create.
      goIcon_ = null;
      button_ = null;
      itemType_ = SimItemType.None;
    }
    #endregion
  }
}
