/*
 * Three icon widgets for orbs, recipes and souls, each a MonoBehaviour that fills serialized UI
 * sprites, labels and texture loaders from base data fetched through SimBaseDataUtil. Setup
 * methods look the data up by id, build sprite names and texture paths from rarity and ids, and
 * toggle child objects. Most property setters write straight through to their widgets, so
 * assigning a property (even to its own value) is how a display is refreshed. Initialize resets
 * button state and the count label; without it a reused icon keeps its previous count, which Setup
 * reapplies. The orb and soul icons pulse a "new" badge every frame from real time, and the orb
 * icon also rotates its active badge sprites with coroutine fades.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
  /// <summary>
  /// Orb icon; its show flags interact: the lack, generate-none and recipe-none overlays all
  /// suppress the New badge, and the lack flag also drives label colours.
  /// </summary>
  public class SimUIOrbIcon : MonoBehaviour
  {
    /// <summary>
    /// Starts at -1 so the first computed rotation index (always 0 or more) differs and triggers
    /// the first fade.
    /// </summary>
    int nowDispSpriteNo = -1;
    /// <summary>
    /// Seconds accumulated across Update calls; it drives which rotation sprite is due.
    /// </summary>
    float deltaTime = 0;
    /// <summary>
    /// Seconds each rotation sprite stays shown before the next one fades in.
    /// </summary>
    float dispTime = 1.5f;
    /// <summary>
    /// Frames per fade; with 10, alpha moves in steps of 0.1 per frame.
    /// </summary>
    float fadeCount = 10f;
    /// <summary>
    /// Both this and newDispSprite being null marks the rotation as not yet initialised.
    /// </summary>
    UISprite oldDispSprite;
    UISprite newDispSprite;
    #region SerializeField
    [SerializeField] private SimUITextureLoader _texBase;
    [SerializeField] private SimUITextureLoader _texMonster;
    [SerializeField] private UISprite _spriteFrame;
    [SerializeField] private UISprite _spriteNew;
    [SerializeField] private UILabel _labelSelection;
    [SerializeField] private UISprite _spriteSelection;
    [SerializeField] private SimUIButton _button;
    [SerializeField] private UILabel _labelType;
    [SerializeField] private UILabel[] _labelLevel;
    [SerializeField] private UILabel _labelPossession;
    [SerializeField] private GameObject _goType;
    [SerializeField] private GameObject _goLevel;
    [SerializeField] private GameObject _goPossession;
    [SerializeField] private GameObject _goLack;
    [SerializeField] private GameObject _goGenerateNone;
	[SerializeField] private GameObject _goRecipeNone;
    [SerializeField] private UISprite _spriteMax;
    [SerializeField] private SimUITextureLoader _texMonsterEf;
    [SerializeField] private List<UISprite> _dispRotationSprites;
    [SerializeField] private UISprite _spriteEvolve;
    [SerializeField] private UISprite _spriteSpecial;
    [SerializeField] private SimUITextureLoader _texFrameEf;
    [SerializeField] private UISprite _spriteExtra;
    [SerializeField] private UISprite _spriteExtraDark;
    [SerializeField] private UILabel _labelNumber;
    #endregion

    public SimUIButton button { get { return _button; } }

    int selection_;
    /// <summary>
    /// Assigning refreshes the selection badge; zero or less hides it.
    /// </summary>
    public int selection
    {
      get
      {
        return selection_;
      }
      set
      {
        selection_ = value;

        updateSelection_();
      }
    }
    bool isNew_;
    public bool isNew
    {
      get
      {
        return isNew_;
      }
      set
      {
        isNew_ = value;

        // The badge shows only when no overlay is active; the overlay setters re-run this line via
        // isNew = isNew.
        _spriteNew.enabled = value && !showLack && !showGenerateNone && !showRecipeNone;
      }
    }

    SimJsonOrbData orbData_; public SimJsonOrbData orbData { get { return orbData_; } }
    SimJsonOrbBaseData orbBaseData_; public SimJsonOrbBaseData orbBaseData { get { return orbBaseData_; } }
    SimJsonOrbLevelBaseData orbLevelBaseData_; public SimJsonOrbLevelBaseData orbLevelBaseData { get { return orbLevelBaseData_; } }
    /// <summary>
    /// Reads 0 when no orb data is held, as after Setup(int), which clears orbData_.
    /// </summary>
    public int uniqueId { get { return orbData_ != null ? (int)orbData_.uniqueId : 0; } }

    public int level
    {
      set
      {
        foreach (var label in _labelLevel)
        {
          // Every level label gets the same text, e.g. 3 becomes "Lv3".
          label.text = "Lv" + value.ToString();
        }
      }
    }
    public int possession
    {
      set
      {
        _labelPossession.text = value.ToString();
        // Zero or negative counts turn red.
        _labelPossession.color = (value <= 0) ? Color.red : Color.white;
      }
    }

    bool showLevel_ = true;
    public bool showLevel
    {
      get { return showLevel_; }
      set
      {
        showLevel_ = value;
        _goLevel.SetActive(value);
      }
    }
    bool showType_ = true;
    public bool showType
    {
      get { return showType_; }
      set
      {
        showType_ = value;
        _goType.SetActive(value);
      }
    }
    bool showPossession_;
    public bool showPossession
    {
      get { return showPossession_; }
      set
      {
        showPossession_ = value;
        _goPossession.SetActive(value);
      }
    }
    bool showLack_;
    public bool showLack
    {
      get { return showLack_; }
      set
      {
        showLack_ = value;
        _goLack.SetActive(value);
        updateColor_();
        // Self-assignment re-evaluates the New badge against the new lack state.
        isNew = isNew;
      }
    }
    bool showGenerateNone_;
    public bool showGenerateNone
    {
      get { return showGenerateNone_; }
      set
      {
        showGenerateNone_ = value;
        _goGenerateNone.SetActive(value);
        isNew = isNew;
      }
    }
    bool showRecipeNone_;
    public bool showRecipeNone
    {
      get { return showRecipeNone_; }
      set
      {
        showRecipeNone_ = value;
        _goRecipeNone.SetActive(value);
        isNew = isNew;
      }
    }
    
    int number_ = -1;
    public int number
    {
      get
      {
        return number_;
      }
      set
      {
        number_ = value;
        // Values of zero or less hide the label; the text is still written, e.g. -1 gives a hidden
        // "×-1".
        _labelNumber.gameObject.SetActive(value > 0);
        _labelNumber.text = "×" + value.ToString();
      }
    }

    /// <summary>
    /// Resets per-use state: number -1 hides the count, selection 0 hides the badge, and the button
    /// is made enabled, displayed, undimmed and clickable.
    /// </summary>
    public void Initialize()
    {
      number = -1;
      selection = 0;
      isNew = false;
      button.isEnable = button.isDisplay = true;
      button.isDim = false;
      button.disableCollider = false;
    }

    /// <summary>
    /// A null orbData falls back to id 0 and level 1. Setup(int) runs first and clears orbData_, so
    /// orbData_ is stored afterwards and the colours are refreshed once it is set.
    /// </summary>
    public void Setup(SimJsonOrbData orbData)
    {
      int orbId = (orbData != null) ? orbData.id : 0;
      int orbLevel = (orbData != null) ? orbData.level : 1;
      Setup(orbId, orbLevel);
      orbData_ = orbData;
      orbBaseData_ = SimBaseDataUtil.GetOrbBaseData(orbId);
      if (orbBaseData_ == null)
      {
        DRAROTEC.SysDebug.LogError("OrbId {0} basedata not found.", orbId);
        return;
      }
      orbLevelBaseData_ = SimBaseDataUtil.GetLevelBaseData(orbBaseData_, orbLevel);
      if (orbLevelBaseData_ == null)
      {
        DRAROTEC.SysDebug.LogError("OrbId {0} Level {1} levelbasedata not found.", orbId, orbLevel);
        return;
      }
      // Re-runs colouring now that orbData_ exists, so SetLevelLabel() can judge max level from
      // the owned orb's level.
      updateColor_();
    }

    /// <summary>
    /// Either lookup failing logs an error and returns early, leaving widgets from any previous
    /// setup untouched. The showType parameter only decides whether the type label gets text.
    /// </summary>
    public void Setup(int orbId, int level = 1, bool showType = true)
    {
      orbData_ = null;

      // Non-positive levels are clamped to 1 before the level lookup.
      if (level <= 0)
      {
        level = 1;
      }
      orbBaseData_ = SimBaseDataUtil.GetOrbBaseData(orbId);
      if (orbBaseData_ == null)
      {
        DRAROTEC.SysDebug.LogError("OrbId {0} basedata not found.", orbId);
        return;
      }
      orbLevelBaseData_ = SimBaseDataUtil.GetLevelBaseData(orbBaseData_, level);
      if (orbLevelBaseData_ == null)
      {
        DRAROTEC.SysDebug.LogError("OrbId {0} Level {1} levelbasedata not found.", orbId, level);
        return;
      }

      // Flags are reset through their fields, bypassing the setters; the widget states are applied
      // further down.
      showLevel_ = true;
      showType_ = true;
      showPossession_ = false;
      showLack_ = false;
      showGenerateNone_ = false;
      showRecipeNone_ = false;

      // Reapplies the stored count so the label matches number_ even if the widgets changed.
      number = number_;

      if (orbBaseData_ == null)
      {
        _spriteFrame.enabled = false;
        _texBase.gameObject.SetActive(false);
        _texMonster.gameObject.SetActive(false);
        _spriteNew.gameObject.SetActive(false);
        _labelType.text = string.Empty;
        _goType.SetActive(false);
        _goLevel.SetActive(false);
        _goPossession.SetActive(false);
        _goLack.SetActive(false);
        _goGenerateNone.SetActive(false);
        _goRecipeNone.SetActive(false);

        _texMonsterEf.gameObject.SetActive(false);
        _spriteEvolve.gameObject.SetActive(false);
        _spriteSpecial.gameObject.SetActive(false);
        _texFrameEf.gameObject.SetActive(false);
      }
      else
      {
        _spriteFrame.enabled = true;
        _texBase.gameObject.SetActive(true);
        _texMonster.gameObject.SetActive(true);
        _spriteNew.gameObject.SetActive(true);
        _spriteSelection.gameObject.SetActive(true);
        _labelSelection.gameObject.SetActive(true);

        // Rarity is zero-padded to two digits, e.g. rarity 3 gives "spr_icon_orb_frame_03".
        _spriteFrame.spriteName = "spr_icon_orb_frame_" + orbBaseData_.rarity.ToString("D2");
        _texBase.filename = "Assets/DLC/2DTextures/Monster_Icon_Default/spr_icon_monster_base_" + orbBaseData_.rarity.ToString("D2") + ".png";
        // A nonzero texid overrides the id; the base id is padded to seven digits, e.g. 123 gives
        // mo_0000123.png.
        int itemId = (orbBaseData_.texid != 0) ? orbBaseData_.texid : orbBaseData_.id;
        _texMonster.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", SimItemUtil.GetItemBaseId(itemId));
        // Re-applies the stored New flag, which also re-checks the now-cleared overlays.
        isNew = isNew_;
        _labelType.text = showType ? SetTypeName(orbBaseData_.parts) : string.Empty;
        this.level = level;
        _goType.SetActive(showLevel_);
        _goLevel.SetActive(showType_);
        _goPossession.SetActive(showPossession_);
        // Goes through the setter so the lack overlay, type label colour and New badge are all
        // refreshed.
        showLack = showLack_;
        _goGenerateNone.SetActive(false);
        _goRecipeNone.SetActive(false);

        _spriteExtra.gameObject.SetActive(orbBaseData_.isExtra);
        _spriteExtraDark.gameObject.SetActive(orbBaseData_.isExtra);

        // Uses the explicit level here, since orbData_ is null on this path.
        SetLevelLabel(level);
        SetOrbEffect(orbBaseData_);
      }
      updateSelection_();
    }

    /// <summary>
    /// オーブの剥奪専用
    /// 通常使用禁止
    /// </summary>
    public void SetupRemove(int type)
    {
      // Builds placeholder data objects locally rather than looking them up; parts carries the
      // given type and uniqueId stays 0.
      orbData_ = new SimJsonOrbData();
      orbBaseData_ = new SimJsonOrbBaseData();
      orbLevelBaseData_ = new SimJsonOrbLevelBaseData();
      orbBaseData_.parts = type;
      orbBaseData_.rarity = 6;
      orbData_.uniqueId = 0;

      // Frame and base texture are hidden while the level, type and possession groups are shown
      // with empty texts.
      _spriteFrame.enabled = false;
      _texBase.enabled = false;
      _spriteNew.gameObject.SetActive(false);
      showLevel = true;
      showType = true;
      showPossession = true;
      showLack = false;
      showGenerateNone = false;
      level = 1;
      _labelType.text = string.Empty;
      _labelPossession.text = string.Empty;
      isNew = false;
      number = number_;
      // Set through the field, then refreshed explicitly, with the same result as the selection
      // setter.
      selection_ = 0;
      updateSelection_();
      updateColor_();
    }

    /// <summary>
    /// Colours the type label, not the level labels; a later updateColor_ call overwrites it.
    /// </summary>
    public void SetLevelColorBlack()
    {
      _labelType.color = new Color32(100, 100, 100, 255);    
    }

    public void SetLevelColorWhite()
    {
      _labelType.color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// A positive selection shows its value, e.g. 2 shows badge text "2".
    /// </summary>
    void updateSelection_()
    {
      if (selection_ <= 0)
      {
        _spriteSelection.enabled = false;
        _labelSelection.enabled = false;
      }
      else
      {
        _spriteSelection.enabled = true;
        _labelSelection.enabled = true;
        _labelSelection.text = selection_.ToString();
      }
    }

    /// <summary>
    /// When SimIconUtil has no name for the type, this also deactivates the label object, which
    /// nothing in this class reactivates; otherwise it returns the text found under that name in
    /// the "common_use" table.
    /// </summary>
    string SetTypeName(int type)
    {
      var name =SimIconUtil.GetEquipName(type);
      if (name.IsNullOrEmpty())
      {
        _labelType.gameObject.SetActive(false);
        return string.Empty;
      }

      return DRAROTEC.SysTextData.GetText("common_use", name);
    }

    /// <summary>
    /// Settings for the New pulse: 0.8 seconds to go one way, with alpha swinging between 0.1 and
    /// 1.0.
    /// </summary>
    float AlphaRangeNew = 0.8f;
    float AlphaMinNew = 0.1f;
    float AlphaMaxNew = 1.0f;
    /// <summary>
    /// Runs every frame: the New pulse and the badge rotation.
    /// </summary>
    void Update()
    {
      updateNew_();
      updateLabel_();
    }

    void updateLabel_()
    {
      deltaTime += Time.deltaTime;

      // On the first call every rotation sprite is hidden at alpha 0, and both old and new point
      // to the first entry, so the first fade skips its fade-out.
      if(oldDispSprite == null && newDispSprite == null)//初期化
      {
        foreach (var s in _dispRotationSprites)
        {
          s.alpha = 0.0f;
          if (oldDispSprite == null && newDispSprite == null) oldDispSprite = newDispSprite = s;
        }
      }

      int sprActiveCount = 0;
      foreach (var s in _dispRotationSprites)
      {
        if (s.gameObject.activeSelf) sprActiveCount++;
      }
      // With no active sprites nothing rotates, though deltaTime keeps growing.
      if (sprActiveCount == 0) return;

      // Counts only active sprites. Example: dispTime 1.5, three active, deltaTime 4.0 gives
      // (int)2.67 = 2, and 2 % 3 = 2, the third active sprite.
      int dispSpriteNo = (int)(deltaTime / dispTime) % sprActiveCount;
      if (nowDispSpriteNo != dispSpriteNo)
      {
        nowDispSpriteNo = dispSpriteNo;

        int cnt = 0;
        // The sprite shown until now becomes the one to fade out.
        oldDispSprite = newDispSprite;
        foreach (var s in _dispRotationSprites)
        {
          if (s.gameObject.activeSelf == false) continue;
          if (cnt == dispSpriteNo) newDispSprite = s;
          cnt++;
        }
        // A new coroutine starts on each index change, one per dispTime interval.
        StartCoroutine(LabelFadeInOut(oldDispSprite, newDispSprite));
      }
    }

    /// <summary>
    /// Each loop step waits one frame. The old sprite fades from 1 down to 0, then the new one
    /// rises from 0 to 1 in steps of 1/fadeCount.
    /// </summary>
    private IEnumerator LabelFadeInOut(UISprite oldUs, UISprite newUs)
    {
      // Skips the fade-out when the old sprite is already invisible, as on the first rotation.
      if (oldUs.alpha > 0.0f)
      {
        for (float alpha = 1.0f; alpha >= 0.0f; alpha -= 1.0f / fadeCount)
        {
          oldUs.alpha = alpha;
          yield return 0;
        }
      }

      for (float alpha = 0.0f; alpha <= 1.0f; alpha += 1.0f / fadeCount)
      {
        newUs.alpha = alpha;
        yield return 0;
      }
    }

    /// <summary>
    /// Triangle wave on real time with a 1.6-second period. At t = 2.0: 2.0 / 1.6 = 1.25, so the
    /// phase is 0.4 and alpha = 0.9 × 0.5 + 0.1 = 0.55. At t = 2.8 the phase is 1.2, which folds to
    /// 0.4 and also gives 0.55. It runs even while the badge is disabled.
    /// </summary>
    void updateNew_()
    {
      float alpha = DRAROTEC.SysTime.realtimeSinceStartup / (AlphaRangeNew * 2.0f);
      alpha = (DRAROTEC.SysTime.realtimeSinceStartup - (int)alpha * (AlphaRangeNew * 2.0f));
      if (alpha > AlphaRangeNew)
      {
        alpha = (AlphaRangeNew * 2.0f) - alpha;
      }
      alpha = (AlphaMaxNew - AlphaMinNew) * (alpha / AlphaRangeNew) + AlphaMinNew;

      var color = _spriteNew.color;
      color.a = alpha;
      _spriteNew.color = color;
    }

    /// <summary>
    /// A lack greys the type label; otherwise the label turns white and the level labels are
    /// re-judged against the held orb data.
    /// </summary>
    void updateColor_()
    {
      if (showLack_)
      {
        _labelType.color = new Color32(100, 100, 100, 255);
      }
      else
      {
        _labelType.color = new Color32(255, 255, 255, 255);//白
        SetLevelLabel();
      }
    }

    /// <summary>
    /// Resets the level labels to white and hides the max marker. When the owned orb's level is at
    /// least the length of the base data's level array (e.g. length 5, level 5), it turns them
    /// yellow and shows the marker. Without orbData_ they stay white.
    /// </summary>
    private void SetLevelLabel()
    {
      foreach (var label in _labelLevel)
      {
        label.color = new Color32(255, 255, 255, 255);
      }
      _spriteMax.enabled = false;
      if (orbBaseData_ == null || orbData_ == null)
      {
        return;
      }
      if(orbData_.level >= orbBaseData_.level.Length)
      {
        foreach (var label in _labelLevel)
        {
          label.color = new Color32(255, 244, 33, 255);
        }
        _spriteMax.enabled = true;
      }
    }

    /// <summary>
    /// Same rule as above, but judged on the given level rather than orbData_.level.
    /// </summary>
    public void SetLevelLabel(int level)
    {
      foreach (var label in _labelLevel)
      {
        label.color = new Color32(255, 255, 255, 255);
      }
      _spriteMax.enabled = false;
      if (orbBaseData_ == null)
      {
        return;
      }
      if (level >= orbBaseData_.level.Length)
      {
        foreach (var label in _labelLevel)
        {
          label.color = new Color32(255, 244, 33, 255);
        }
        _spriteMax.enabled = true;
      }
    }

    /// <summary>
    /// Every effect is reset before its flag is checked, so effects from an earlier setup never
    /// linger.
    /// </summary>
    public void SetOrbEffect(SimJsonOrbBaseData orbBaseData)
    {
      //フレームのエフェクトをリセット
      _texFrameEf.gameObject.SetActive(false);

      //ガチャオーブ
      if (orbBaseData.isGacha)
      {
        // Gacha orbs get a frame overlay chosen by rarity, e.g. 4 gives spr_icon_orb_frame_04.png.
        _texFrameEf.gameObject.SetActive(true);
        _texFrameEf.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon_Default/spr_icon_orb_frame_{0:D2}.png", orbBaseData.rarity);
      }

      //進化オーブ
      _spriteEvolve.gameObject.SetActive(false);
      // Only orbs of the evolution type enable the evolve badge.
      if (orbBaseData.type == GameDef.ORB_TYPE_EVOLUTION)
      {
        _spriteEvolve.gameObject.SetActive(true);
      }

      //ごく限られた場面で使われるスプライトに対する指定
      var childTransforms = gameObject.GetComponentsInChildren<Transform>(true);
      // Searches all descendants, including inactive ones, for an object named "spr_special" and
      // rebinds the serialized reference to its UISprite; if several match, the last one wins.
      foreach (Transform child in childTransforms)
      {
        if (child.name == "spr_special")
        {
          _spriteSpecial = child.gameObject.GetComponent<UISprite>();
        }
      }
      // The Contains checks keep repeated setups from adding duplicates, so each badge rotates
      // once when active.
      if (!_dispRotationSprites.Contains(_spriteEvolve)) _dispRotationSprites.Add(_spriteEvolve);
      if (!_dispRotationSprites.Contains(_spriteSpecial)) _dispRotationSprites.Add(_spriteSpecial);
      // Hidden by default; only the isUniqOnGear flag turns it on.
      _spriteSpecial.gameObject.SetActive(false);

      if (orbBaseData.isUniqOnGear)
      {
        _spriteSpecial.gameObject.SetActive(true);
      }

      //アイコンのエフェクトをリセット
      _texMonsterEf.gameObject.SetActive(false);

      //モンスターエフェクト
      if (orbBaseData.rarity >= 6)
      {
        // Rarity 6 and above adds a second monster texture, using the same id rule and path as the
        // main icon.
        _texMonsterEf.gameObject.SetActive(true);
        int itemId = (orbBaseData_.texid != 0) ? orbBaseData_.texid : orbBaseData_.id;
        _texMonsterEf.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", SimItemUtil.GetItemBaseId(itemId));
      }
    }
  }
  /// <summary>
  /// Recipe icon: it shows a rarity-based base sprite and a monster texture for the orb a recipe
  /// resolves to, plus an optional count.
  /// </summary>
  public class SimUIRecipeIcon : MonoBehaviour
  {
    #region SerializeField
    [SerializeField] private SimUIButton _button;
    [SerializeField] private UISprite _spriteBase;
    [SerializeField] private SimUITextureLoader _texMonster;
    [SerializeField] private UILabel _labelNumber;
    #endregion
    public SimUIButton button { get { return _button; } }

    SimJsonOrbBaseData orbBaseData_; public SimJsonOrbBaseData orbBaseData { get { return orbBaseData_; } }

    int number_ = -1;
    public int number
    {
      get
      {
        return number_;
      }
      set
      {
        number_ = value;
        _labelNumber.gameObject.SetActive(value > 0);
        _labelNumber.text = "×" + value.ToString();
      }
    }

    /// <summary>
    /// Hides the base sprite and texture and clears the data, so the icon is blank until SetupOrbId
    /// finds an orb.
    /// </summary>
    public void Initialize()
    {
      number = -1;
      _spriteBase.enabled = false;
      _texMonster.gameObject.SetActive(false);
      orbBaseData_ = null;
      button.isEnable = button.isDisplay = true;
      button.isDim = false;
      button.disableCollider = false;
    }

    public void Setup(int recipeId)
    {
      // Converts the recipe id into an orb item id of the orb id type before the lookup.
      var orbId = SimItemUtil.GetItemId(GameDef.ID_TYPE_ORB, recipeId);
      SetupOrbId(orbId);
    }

    public void SetupOrbId(int orbId)
    {
      // Reapplies the stored count to refresh its label.
      number = number_;

      orbBaseData_ = SimBaseDataUtil.GetOrbBaseData(orbId);
      // An unknown orb id hides both visuals instead of logging.
      if (orbBaseData_ == null)
      {
        _spriteBase.enabled = false;
        _texMonster.gameObject.SetActive(false);
      }
      else
      {
        _spriteBase.enabled = true;
        _texMonster.gameObject.SetActive(true);
        // For example, rarity 2 gives "spr_icon_recipe_02".
        _spriteBase.spriteName = "spr_icon_recipe_" + orbBaseData_.rarity.ToString("D2");

        // Unlike the orb icon, texid is not consulted; the orb's own id gives the texture.
        _texMonster.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", SimItemUtil.GetItemBaseId(orbBaseData_.id));
      }
    }
  }
  /// <summary>
  /// Soul icon: it shows a frame, monster texture, base texture, count, special badge and a pulsing
  /// New badge.
  /// </summary>
  public class SimUISoulIcon : MonoBehaviour
  {
    #region SerializeField
    [SerializeField] private SimUIButton _button;
    [SerializeField] private UISprite _spriteFrame;
    [SerializeField] private UISprite _spriteNew;
    [SerializeField] private UITexture _texMonster;
    [SerializeField] private SimUITextureLoader _texLoaderMonster;
    [SerializeField] private UITexture _texBase;
    [SerializeField] private SimUITextureLoader _texLoaderBase;
    [SerializeField] private UILabel _labelNumber;
    [SerializeField] private UISprite _spriteSpecial;
    #endregion
    int number_ = -1;
    float AlphaRangeNew = 0.8f;
    float AlphaMinNew = 0.1f;
    float AlphaMaxNew = 1.0f;

    public SimUIButton button { get { return _button; } }

    #region mutators
    public int number
    {
      get
      {
        return number_;
      }
      set
      {
        number_ = value;
        _labelNumber.gameObject.SetActive(value > 0);
        _labelNumber.text = "×" + value.ToString();
      }
    }
    bool isNew_;
    public bool isNew
    {
      get
      {
        return isNew_;
      }
      set
      {
        isNew_ = value;
        // Unlike the orb icon, no overlay suppresses this badge.
        _spriteNew.enabled = isNew_;
      }
    }
    SimJsonSoulBaseData soulBaseData_; public SimJsonSoulBaseData soulBaseData { get { return soulBaseData_; } }
    #endregion

    public void Initialize()
    {
      number = -1;
      isNew = false;
      button.isEnable = button.isDisplay = true;
      button.isDim = false;
      button.disableCollider = false;
    }

    /// <summary>
    /// Takes the count from the soul data after the base setup, which otherwise reapplies the
    /// previous count.
    /// </summary>
    public void Setup(SimJsonSoulData soulData)
    {
      Setup(soulData.id);
      number = soulData.num;
    }

    public void Setup(int soulId)
    {
      soulBaseData_ = SimBaseDataUtil.GetSoulBaseData(soulId);
      // The prefix already holds a zero, so rarity 3 gives "spr_icon_soul_frame_03".
      _spriteFrame.spriteName = "spr_icon_soul_frame_0" + soulBaseData_.rarity.ToString();
      // Texture precedence: a nonzero texid first, then a genus icon for souls of the classis type
      // (padded to two digits), then the monster id.
      if (soulBaseData.texid != 0)
      {
        _texLoaderMonster.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", SimHunterUtil.GetGearBaseId(soulBaseData.texid));
      }
      else if (soulBaseData.type == GameDef.SOUL_TYPE_CLASSIS)
      {
        _texLoaderMonster.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon_Default/mo_genus_{0:D2}.png", soulBaseData.classis);
      }
      else
      {
        _texLoaderMonster.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", SimHunterUtil.GetGearBaseId(soulBaseData.monsterId));
      }
      // The special badge is shown only for souls with a special trait.
      if (soulBaseData_.special != (int)SimDefine.Critical.NONE)
      {
        _spriteSpecial.gameObject.SetActive(true);
        // The sprite name ends in the special value, e.g. 2 gives "spr_goku2".
        _spriteSpecial.spriteName = string.Format("spr_goku{0}", soulBaseData_.special.ToString());
      }
      else
      {
        _spriteSpecial.gameObject.SetActive(false);
      }

      // Base texture by rarity, padded to two digits, e.g. 5 gives spr_icon_monster_base_05.png.
      _texLoaderBase.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon_Default/spr_icon_monster_base_{0:D2}.png", soulBaseData_.rarity);
      // Self-assignments refresh the New badge and count label for the reused icon.
      isNew = isNew;
      number = number_;
    }

    void Update()
    {
      updateNew_();
    }

    /// <summary>
    /// Same 1.6-second triangle pulse as the orb icon, moving alpha between 0.1 and 1.0.
    /// </summary>
    void updateNew_()
    {
      float alpha = DRAROTEC.SysTime.realtimeSinceStartup / (AlphaRangeNew * 2.0f);
      alpha = (DRAROTEC.SysTime.realtimeSinceStartup - (int)alpha * (AlphaRangeNew * 2.0f));
      if (alpha > AlphaRangeNew)
      {
        alpha = (AlphaRangeNew * 2.0f) - alpha;
      }
      alpha = (AlphaMaxNew - AlphaMinNew) * (alpha / AlphaRangeNew) + AlphaMinNew;

      var color = _spriteNew.color;
      color.a = alpha;
      _spriteNew.color = color;
    }
  }
}
