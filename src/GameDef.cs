public class GameDef
{
#region Language
    /// <summary>
    /// LANGUAGE_INVALID is 0, the default value of an int field, so a language that was never set
    /// reads as invalid rather than as Japanese; the real languages are 1 and 2.
    /// </summary>
    public const int LANGUAGE_INVALID   = 0;
    public const int LANGUAGE_JA        = 1;
    public const int LANGUAGE_EN        = 2;
    /// <summary>
    /// LANGUAGE_MAX is one past the last language, so a loop from LANGUAGE_JA while below
    /// LANGUAGE_MAX visits 1 and 2, and an array indexed directly by language needs 3 slots, with
    /// slot 0 unused.
    /// </summary>
    public const int LANGUAGE_MAX       = 3;
#endregion

#region Platform
    /// <summary>
    /// Platform codes reserve 0 for invalid and match the STORE_ codes number for number:
    /// PLATFORM_IOS and STORE_APP_STORE are both 1, ANDROID and GOOGLE_PLAY are both 2, and VITA
    /// and PSSTORE are both 3.
    /// </summary>
    public const int PLATFORM_INVALID   = 0;
    public const int PLATFORM_IOS       = 1;
    public const int PLATFORM_ANDROID   = 2;
    public const int PLATFORM_VITA      = 3;
#endregion

#region Store
    public const int STORE_INVALID      = 0;
    public const int STORE_APP_STORE    = 1;
    public const int STORE_GOOGLE_PLAY  = 2;
    public const int STORE_PSSTORE      = 3;
#endregion

#region HttpStatus
    /// <summary>
    /// These are small result codes counting from 0, not numeric HTTP response codes such as 200 or
    /// 404, so HTTP_STATUS_OK is 0 and does not equal an HTTP success status.
    /// </summary>
    public const int    HTTP_STATUS_OK    = 0;
    public const int    HTTP_STATUS_DIALOG = 1;
    public const int    HTTP_STATUS_QUIT   = 2;
    public const int    HTTP_STATUS_RETRY  = 3;
#endregion

#region 文字数
    /// <summary>
    /// Because the terminator is counted in the length, 10 leaves room for 9 characters of ID;
    /// UUID_LENGTH on the next line is counted the same way.
    /// </summary>
    public const int ACCOUNT_ID_LENGTH              = 10;                                           // アカウントID長さ＋１(null)
	public const int UUID_LENGTH                    = 10;                                           // UUID長さ＋１(null)
    /// <summary>
    /// If this is checked against a C# string's Length, which counts UTF-16 code units, a character
    /// outside the Basic Multilingual Plane uses two of these 8.
    /// </summary>
    public const int USER_NAME_LENGTH_MAX           = 8;
#endregion

#region ID_TYPE
    /// <summary>
    /// An ID is built as ID_TYPE_DIV * type + index, so integer division by this value gives the
    /// type and the remainder gives the index. For example, 20000004 / 10000000 = 2 (ID_TYPE_ITEM)
    /// with remainder 4. The split holds only while the index stays below 10000000.
    /// </summary>
    public const int ID_TYPE_DIV                    = 10000000;

    /// <summary>
    /// With ID_TYPE_INVALID at 0, any ID below ID_TYPE_DIV, including 0 itself, divides to the
    /// invalid type.
    /// </summary>
    public const int ID_TYPE_INVALID                = 0;
    public const int ID_TYPE_RESOURCE               = 1;
    public const int ID_TYPE_ITEM                   = 2;
    public const int ID_TYPE_ORB                    = 3;
    public const int ID_TYPE_SOUL_CLASSIS           = 4;
    public const int ID_TYPE_SOUL_MONSTER           = 5;
    public const int ID_TYPE_ORB_RECEIPT            = 6;
    public const int ID_TYPE_ALCHEMY                = 7;
    public const int ID_TYPE_EGG                    = 8;
    /// <summary>
    /// Types from 91 upward stand apart from the run 1 to 8; composed with ID_TYPE_DIV, type 91
    /// gives IDs starting at 910000000.
    /// </summary>
    public const int ID_TYPE_ITEM_FACE              = 91;
    public const int ID_TYPE_STAMP                  = 92;
    /// <summary>
    /// The three reserve entries take 93 to 95, so 91 to 95 form one unbroken block with ITEM_FACE
    /// and STAMP.
    /// </summary>
    public const int ID_TYPE__ITEM_RESERVE3         = 93;
    public const int ID_TYPE__ITEM_RESERVE4         = 94;
    public const int ID_TYPE__ITEM_RESERVE5         = 95;
    /// <summary>
    /// Each GEM_RARE type is 200 plus its number, so GEM_RARE3 is 203. The largest, 206, composes
    /// to 2,060,000,000, close to int.MaxValue (2,147,483,647). A type of 215 or more times
    /// ID_TYPE_DIV would not fit in an int: C# rejects that in a constant expression, and in
    /// default unchecked runtime arithmetic it wraps to a negative number.
    /// </summary>
    public const int ID_TYPE_GEM_RARE1              = 201;
    public const int ID_TYPE_GEM_RARE2              = 202;
    public const int ID_TYPE_GEM_RARE3              = 203;
    public const int ID_TYPE_GEM_RARE4              = 204;
    public const int ID_TYPE_GEM_RARE5              = 205;
    public const int ID_TYPE_GEM_RARE6              = 206;
#endregion

#region レアリティ
    /// <summary>
    /// Rarity 0 is invalid and the real rarities run from 1 (RARITY_C) to 7 (RARITY_7), so they can
    /// be compared numerically in that order.
    /// </summary>
    public const int RARITY_INVALID                 = 0;
    public const int RARITY_C                       = 1;
    public const int RARITY_UC                      = 2;
    public const int RARITY_R                       = 3;
    public const int RARITY_SR                      = 4;
    public const int RARITY_SSR                     = 5;
    public const int RARITY_6                       = 6;
    public const int RARITY_7                       = 7;
    /// <summary>
    /// RARITY_MAX (8) is one past RARITY_7, so an array indexed directly by rarity needs 8 slots,
    /// and a loop over rarities runs while the value is below 8.
    /// </summary>
    public const int RARITY_MAX                     = 8;
#endregion

#region 属性
    /// <summary>
    /// ATTRIBUTE values 1 to 5 share their numbers and order with GEM_ATTRIBUTE 1 to 5 and with the
    /// guild shrine codes 1 to 5. Value 6 is unattributed here but rainbow in the gem set, so
    /// converting between the sets by number only holds for 0 to 5.
    /// </summary>
    public const int ATTRIBUTE_INVALID              = 0;                                            // 属性なし
    public const int ATTRIBUTE_FIRE                 = 1;                                            // 属性：火
    public const int ATTRIBUTE_WATER                = 2;                                            // 属性：水
    public const int ATTRIBUTE_WOOD                 = 3;                                            // 属性：木
    public const int ATTRIBUTE_LIGHT                = 4;                                            // 属性：光
    public const int ATTRIBUTE_DARK                 = 5;                                            // 属性：闇
    public const int ATTRIBUTE_UNATTRIBUTED         = 6;                                            // 属性：無属性
#endregion

#region 宝石属性(モンコレと共通)
    /// <summary>
    /// The gem set adds GEM_ATTRIBUTE_MONSTER at 7, one more value than the ATTRIBUTE_ set has.
    /// </summary>
    public const int GEM_ATTRIBUTE_INVALID          = 0;                                            // 属性なし
    public const int GEM_ATTRIBUTE_FIRE             = 1;                                            // 属性：火
    public const int GEM_ATTRIBUTE_WATER            = 2;                                            // 属性：水
    public const int GEM_ATTRIBUTE_WOOD             = 3;                                            // 属性：木
    public const int GEM_ATTRIBUTE_LIGHT            = 4;                                            // 属性：光
    public const int GEM_ATTRIBUTE_DARK             = 5;                                            // 属性：闇
    public const int GEM_ATTRIBUTE_RAINBOW          = 6;                                            // 属性：虹
    public const int GEM_ATTRIBUTE_MONSTER          = 7;
#endregion

#region リソース(IDの下6桁はユーザー情報管理に使用しているindexに一致、他機能はこのIDに従っているため修正しないこと)
    /// <summary>
    /// With ID_TYPE_RESOURCE at 1, gold works out to 10000001, and CP to competition item run from
    /// 10000002 to 10000005; removing ID_TYPE_DIV * ID_TYPE_RESOURCE leaves the indexes 1 to 5.
    /// </summary>
    public const int RESOURCE_ID_GOLD               = ID_TYPE_DIV * ID_TYPE_RESOURCE + 1;           // ゴールド
    public const int RESOURCE_ID_CP                 = ID_TYPE_DIV * ID_TYPE_RESOURCE + 2;           // CP
    public const int RESOURCE_ID_HUNTER_MEDAL       = ID_TYPE_DIV * ID_TYPE_RESOURCE + 3;           // ハンターメダル
    public const int RESOURCE_ID_FP                 = ID_TYPE_DIV * ID_TYPE_RESOURCE + 4;           // フレンドポイント
    public const int RESOURCE_ID_COMPETITION_ITEM   = ID_TYPE_DIV * ID_TYPE_RESOURCE + 5;           // コンテストアイテム
#endregion

#region アイテム（IDの下6桁は使われていないので後ろを変更してもDB的に問題ない）

    /// <summary>
    /// With ID_TYPE_ITEM at 2, these run from 20000001 to 20000010 (ITEM_ID_KEY_INVASION), and
    /// dividing any of them by ID_TYPE_DIV gives 2.
    /// </summary>
    public const int ITEM_ID_STAMINA_RECOVER        = ID_TYPE_DIV * ID_TYPE_ITEM + 1;               // スタミナ回復薬
    public const int ITEM_ID_LICENSE_RECOVER        = ID_TYPE_DIV * ID_TYPE_ITEM + 2;               // 気力回復薬
    public const int ITEM_ID_PREMIUM_TICKET         = ID_TYPE_DIV * ID_TYPE_ITEM + 3;               // プレミアム式鍵
    public const int ITEM_ID_KEY_GOLD               = ID_TYPE_DIV * ID_TYPE_ITEM + 4;               // 金の鍵
    public const int ITEM_ID_KEY_PLATINUM           = ID_TYPE_DIV * ID_TYPE_ITEM + 5;               // 銀の鍵
    public const int ITEM_ID_REMOVE_ORB             = ID_TYPE_DIV * ID_TYPE_ITEM + 6;               // 導き石の破片
    public const int ITEM_ID_KEY_ADVENT             = ID_TYPE_DIV * ID_TYPE_ITEM + 7;               // アドベント鍵
    public const int ITEM_ID_ALCHEMY_RESETTER       = ID_TYPE_DIV * ID_TYPE_ITEM + 8;               // 交換台パウダー
    public const int ITEM_ID_KEY_WEEK               = ID_TYPE_DIV * ID_TYPE_ITEM + 9;               // 週替り鍵
    public const int ITEM_ID_KEY_INVASION           = ID_TYPE_DIV * ID_TYPE_ITEM + 10;              // 侵攻鍵
#endregion

#region アイテム単位
    /// <summary>
    /// Item units start at 1 with no 0 entry, so a zero unit matches none of the three.
    /// </summary>
    public const int ITEM_UNIT_GOLD                 = 1;                                            // ゴールド
    public const int ITEM_UNIT_KO                   = 2;
    public const int ITEM_UNIT_MAI                  = 3;
#endregion

    /// <summary>
    /// This cap of 200 is a literal, not derived from PRESENT_RECV_LIMIT (10) or CARD_MAX_LIMIT
    /// (500) further down, which are separate limits.
    /// </summary>
    public const int PRESENT_BOX_MAX_SIZE           = 200;                                          //プレゼントBOXの最大数


#region 性別
    /// <summary>
    /// Gender 0 means none, so an unset int field reads as no gender; GENDER_MAX (3) is one past
    /// the last real value and can size a per-gender array.
    /// </summary>
    public const int GENDER_INVALID                 = 0;                                            // なし
    public const int GENDER_MALE                    = 1;                                            // 男性
    public const int GENDER_FAMALE                  = 2;                                            // 女性
    public const int GENDER_MAX                     = 3;                                            // 最大
#endregion

#region 初期所持武具(gear_t.csvで定義)
    /// <summary>
    /// These initial gear IDs are written as literals rather than built from ID_TYPE_DIV. Divided
    /// by ID_TYPE_DIV they give 101, 102, 103, 111, 113 and 114, each with remainder 0, the same
    /// numbers as GEAR_TYPE_G_HEAD, G_BODY, G_ARM, W_L_SWORD, W_HAMMER and W_T_SWORD.
    /// </summary>
    public const int GEAR_INITIAL_HEAD = 1010000000;//東１
    public const int GEAR_INITIAL_BODY = 1020000000;//東２
    public const int GEAR_INITIAL_ARM = 1030000000;//東３
    public const int GEAR_INITIAL_WEAPON_LEADER = 1110000000;//東10
    public const int GEAR_INITIAL_WEAPON_SUB1 = 1130000000;//東30
    public const int GEAR_INITIAL_WEAPON_SUB2 = 1140000000;//東40
#endregion

    /// <summary>
    /// Deck names allow 12 characters, the same limit as BREED_NAME_LENGTH; the two are separate
    /// literals and changing one does not change the other.
    /// </summary>
    public const int DECK_NAME_LENGTH_MAX = 12;                                                     //デッキ名最大文字数


#region 武具種別

    /// <summary>
    /// Gear types are grouped by tens. GEAR_TYPE_ALL (100) heads the armor parts 101 to 103, and
    /// GEAR_TYPE_W_ALL (110) heads the weapons 111 to 117, so value / 10 * 10 turns 113 into 110
    /// and 102 into 100.
    /// </summary>
    public const int GEAR_TYPE_ALL                  = 100;
    public const int GEAR_TYPE_G_HEAD               = 101;                                          // 武具 ＞ 頭
    public const int GEAR_TYPE_G_BODY               = 102;                                          // 武具 ＞ 体
    public const int GEAR_TYPE_G_ARM                = 103;                                          // 武具 ＞ 腕

    public const int GEAR_TYPE_W_ALL                = 110;
    public const int GEAR_TYPE_W_L_SWORD            = 111;                                          // 武具 ＞ 武器 ＞ 大剣
    public const int GEAR_TYPE_W_LANCE              = 112;                                          // 武具 ＞ 武器 ＞ 槍
    public const int GEAR_TYPE_W_HAMMER             = 113;                                          // 武具 ＞ 武器 ＞ ハンマー
    public const int GEAR_TYPE_W_T_SWORD            = 114;                                          // 武具 ＞ 武器 ＞ 大剣
    public const int GEAR_TYPE_W_BOW                = 115;                                          // 武具 ＞ 武器 ＞ 弓
    public const int GEAR_TYPE_W_CANNON             = 116;                                          // 武具 ＞ 武器 ＞ ガンランス
    public const int GEAR_TYPE_W_ROD                = 117;                                          // 武具 ＞ 武器 ＞ ヘビィボウガン

#endregion


#region アルケミー素材種別
    /// <summary>
    /// Material types start at 51 and none is 0, so a zero value matches no material type.
    /// </summary>
    public const int ALCHEMY_MATERIAL_TYPE_FANG             = 51;                                   // 牙
    public const int ALCHEMY_MATERIAL_TYPE_CLAW             = 52;                                   // 爪
    public const int ALCHEMY_MATERIAL_TYPE_SCALE            = 53;                                   // 鱗
    public const int ALCHEMY_MATERIAL_TYPE_SPECIAL          = 54;                                   // 特殊素材
#endregion

#region 攻撃タイプ
    /// <summary>
    /// ATTACK_TYPE_MAX (5) is one past ATTACK_TYPE_YADAN (4), so a per-type array needs 5 slots,
    /// including the unused 0.
    /// </summary>
    public const int ATTACK_TYPE_INVALID            = 0;                                            // タイプなし
    public const int ATTACK_TYPE_TSUKI              = 1;                                            // 突
    public const int ATTACK_TYPE_SETSUDAN           = 2;                                            // 範囲
    public const int ATTACK_TYPE_DAGEKI             = 3;                                            // 打撃
    public const int ATTACK_TYPE_YADAN              = 4;                                            // 射撃
    public const int ATTACK_TYPE_MAX                = 5;                                            // 最大
#endregion

#region 武具用途
    /// <summary>
    /// The four material purposes take the contiguous values 2 to 5, placed after
    /// GEAR_PURPOSE_NORMAL (1); 0 means no purpose and is the default of an unset field.
    /// </summary>
    public const int GEAR_PURPOSE_NONE              = 0;                                            // なし
    public const int GEAR_PURPOSE_NORMAL            = 1;                                            // 使用
    public const int GEAR_PURPOSE_EXP               = 2;                                            // 素材(経験値強化)
    public const int GEAR_PURPOSE_SELL              = 3;                                            // 素材(売却)
    public const int GEAR_PURPOSE_EVOLVE            = 4;                                            // 素材(進化)
    public const int GEAR_PURPOSE_BREED             = 5;                                            // 素材(配合)
#endregion

#region 武具上限突破回数
    /// <summary>
    /// This limit-break cap of 4 is separate from ORB_SLOT_LEGACY_MAX_LIMIT_BREAK (1) in the orb
    /// region.
    /// </summary>
    public const int GEAR_EXCEED_LIMIT_MAX          = 4;
#endregion

#region 成長基礎タイプ（タイプ１～３）
    /// <summary>
    /// Growth type 0 means none, and the three real types are 1 to 3, so a zero read from data
    /// matches none of the sets.
    /// </summary>
    public const int GROWTH_TYPE_NONE               = 0;                                            // なし
    public const int GROWTH_TYPE_NORMAL             = 1;                                            // 基本セット
    public const int GROWTH_TYPE_FAST               = 2;                                            // 速攻セット
    public const int GROWTH_TYPE_SLOW               = 3;                                            // 晩成セット
#endregion

#region 素材武具成長アイテム種別（タイプ１～３）
    /// <summary>
    /// Growth item 0 means none. Values 1 to 5 are the stat kinds, with attribute attack (2) and
    /// attribute defense (5) kept apart from plain attack (1) and HP (4).
    /// </summary>
    public const int GEAR_GROWTH_ITEM_NONE                  = 0;                                    // なし
    public const int GEAR_GROWTH_ITEM_ATTACK                = 1;                                    // 攻撃
    public const int GEAR_GROWTH_ITEM_ATTRIBUTE_ATTACK      = 2;                                    // 属性攻撃
    public const int GEAR_GROWTH_ITEM_CRITICAL              = 3;                                    // 会心
    public const int GEAR_GROWTH_ITEM_HP                    = 4;                                    // HP
    public const int GEAR_GROWTH_ITEM_ATTRIBUTE_DEFENSE     = 5;                                    // 属性防御
#endregion

#region 武具取得状態
    /// <summary>
    /// Get status moves from 0 (none) to 1 (newly obtained) to 2 (already obtained), so an unset
    /// field reads as none.
    /// </summary>
    public const int GEAR_GET_STATUS_NONE         = 0;                                               // なし
    public const int GEAR_GET_STATUS_GET_NEW      = 1;                                               // 結果
    public const int GEAR_GET_STATUS_GET          = 2;                                               // 取得済み
#endregion

#region 進化条件アイコン表示タイプ
    /// <summary>
    /// Icon types 3 to 7 are the ATTRIBUTE_ values 1 to 5 shifted up by 2 in the same order (fire,
    /// water, wood, light, dark). For example, ATTRIBUTE_LIGHT (4) + 2 = EVOLUTION_ICON_TYPE_LIGHT
    /// (6). Values 1 and 2 are the non-attribute icons.
    /// </summary>
    public const int EVOLUTION_ICON_TYPE_NONE           = 0;                                        // なし
    public const int EVOLUTION_ICON_TYPE_GEARBURST      = 1;                                        // 武具バースト
    public const int EVOLUTION_ICON_TYPE_ABILITY        = 2;                                        // アビリティ
    public const int EVOLUTION_ICON_TYPE_FIRE           = 3;                                        // 火属性
    public const int EVOLUTION_ICON_TYPE_WATER          = 4;                                        // 水属性
    public const int EVOLUTION_ICON_TYPE_WOOD           = 5;                                        // 木属性
    public const int EVOLUTION_ICON_TYPE_LIGHT          = 6;                                        // 光属性
    public const int EVOLUTION_ICON_TYPE_DARK           = 7;                                        // 闇属性
#endregion

#region アビリティ検索条件種別
    public const int    ABILITY_SEARCH_TYPE_NONE                = 0;                                // なし
    public const int    ABILITY_SEARCH_TYPE_CONDITION           = 1;                                // アビリティ条件
    public const int    ABILITY_SEARCH_TYPE_AULA                = 2;
#endregion

#region 武具ファミリ
    public const int    GEAR_KEROKEN_FAMILIA            = 64;
#endregion

#region 武具データ使用状況
    public const int GEAR_OPTIONAL_DATA_NONE                = 0;                                // なし
    public const int GEAR_OPTIONAL_DATA_MONCORE_LEVEL       = 1;                                // モンコレレベル
#endregion

#region バトルオーブ
    /// <summary>
    /// Orb categories run from 0 to 5. ORB_LEVEL_MAX is also 5, but it is a level cap, not a
    /// category, so the two being equal means nothing.
    /// </summary>
    public const int ORB_CATEGORY_INVALID               = 0;
    public const int ORB_CATEGORY_ATTACK                = 1;
    public const int ORB_CATEGORY_DEFENCE               = 2;
    public const int ORB_CATEGORY_RENGEKI               = 3;
    public const int ORB_CATEGORY_GEARBURST             = 4;
    public const int ORB_CATEGORY_ABILITY               = 5;
    public const int ORB_LEVEL_MAX                      = 5;
    /// <summary>
    /// ORB_SLOT_LEGACY_NUM on the next line is derived from this value, so changing it changes the
    /// legacy slot count too.
    /// </summary>
    public const int ORB_SLOT_MAX_NUM                   = 8;                                        // 最大スロット数
    /// <summary>
    /// This gives 8 / 2 = 4. Because it is integer division, an odd maximum such as 9 would also
    /// give 4, dropping the remainder.
    /// </summary>
    public const int ORB_SLOT_LEGACY_NUM                = ORB_SLOT_MAX_NUM / 2;                     // 旧最大スロット数
    public const int ORB_SLOT_LEGACY_MAX_LIMIT_BREAK    = 1;                                        // スロット数が旧になってしまう臨界点（限界突破）
    /// <summary>
    /// The value -1 keeps "not loaded" apart from ORB_SLOT_STATUS_EXTENSIBLE (0). An int left at
    /// its default of 0 therefore reads as extensible, not as unloaded.
    /// </summary>
    public const int ORB_SLOT_STATUS_UNUSABLE           = -1;                                       // ステータスが読み込めていない状態(定数として使うツモリではない)
    public const int ORB_SLOT_STATUS_EXTENSIBLE         = 0;                                        // スロットが開放可能
    /// <summary>
    /// Opening a slot and raising an orb level use different material counts, 5 and 10, held as
    /// independent literals.
    /// </summary>
    public const int ORB_SLOT_EXTENSIBLE_SACRIFY_MAX    = 5;                                        // スロットを開くために必要な素材数
    public const int ORB_SLOT_LVUP_SACRIFY_MAX          = 10;                                       // オーブレベル上げるために必要な素材数

    // タイプ
    public const int ORB_TYPE_NORMAL                    = 0;                                        // 通常オーブ
    /// <summary>
    /// ORB_TYPE_NORMAL is 0, so an orb whose type was never set reads as a normal orb; only 1 marks
    /// an evolution orb.
    /// </summary>
    public const int ORB_TYPE_EVOLUTION                 = 1;                                        // 進化オーブ
    
#endregion

#region ソウル
    //１：クラシスソウル　２：モンスターソウル
    // 種別
    public const int SOUL_TYPE_INVALID                  = 0;                                        // 不正
    /// <summary>
    /// Soul type 0 is invalid, so only 1 and 2 are real soul types, matching the order given in the
    /// comment above.
    /// </summary>
    public const int SOUL_TYPE_CLASSIS                  = 1;                                        // クラシスソウル
    public const int SOUL_TYPE_MONSTER                  = 2;                                        // モンスターソウル
#endregion

#region ジェム
    // 種別
    public const int GEM_TYPE_INVALID                   = 0;                                        // 不正
    /// <summary>
    /// Gem type 0 is invalid; 1 (attribute gem) and 2 (monster gem) are the only real gem types.
    /// </summary>
    public const int GEM_TYPE_ATTRIBUTE                 = 1;                                        // 属性ジェム(保有ボーナス)
    public const int GEM_TYPE_MONSTER                   = 2;                                        // モンスタージェム(効果)

#endregion

#region モンスター系統
    /// <summary>
    /// Genus 1 to 5 are the base genera, and 7 to 11 their ancient forms in the same order, so an
    /// ancient genus is its base genus plus 6. For example, MONSTER_GENUS_DRAGON 5 + 6 =
    /// MONSTER_GENUS_ANCIENT_DRAGON 11. GENESIS (6) has no ancient form in this set.
    /// </summary>
    public const int MONSTER_GENUS_INVALID              = 0;
    public const int MONSTER_GENUS_BIRD_BEAST           = 1;
    public const int MONSTER_GENUS_INSECT               = 2;
    public const int MONSTER_GENUS_AQUATIC              = 3;
    public const int MONSTER_GENUS_DIVINE_BEAST         = 4;
    public const int MONSTER_GENUS_DRAGON               = 5;
    public const int MONSTER_GENUS_GENESIS              = 6;
    public const int MONSTER_GENUS_ANCIENT_BIRD_BEAST   = 7;
    public const int MONSTER_GENUS_ANCIENT_INSECT       = 8;
    public const int MONSTER_GENUS_ANCIENT_AQUATIC      = 9;
    public const int MONSTER_GENUS_ANCIENT_DIVINE_BEAST = 10;
    public const int MONSTER_GENUS_ANCIENT_DRAGON       = 11;
    /// <summary>
    /// MONSTER_GENUS_NUM (12) counts every value from 0 to 11, INVALID included, so it sizes an
    /// array indexed directly by genus.
    /// </summary>
    public const int MONSTER_GENUS_NUM                  = 12;
#endregion
#region 地上浮遊水中種別
    /// <summary>
    /// Type 0 is invalid; the three real kinds, ground, floating and water, are 1 to 3.
    /// </summary>
    public const int MONSTER_FG_TYPE_INVALID            = 0;
    public const int MONSTER_FG_TYPE_GROUND             = 1;                                        // 地上
    public const int MONSTER_FG_TYPE_FLOATING           = 2;                                        // 浮遊
    public const int MONSTER_FG_TYPE_WATER              = 3;                                        // 水中
#endregion
#region モンスター部位種別
    /// <summary>
    /// Part type 0 is invalid; head, body and tail are 1 to 3.
    /// </summary>
    public const int MONSTER_PARTS_TYPE_INVALID         = 0;
    public const int MONSTER_PARTS_TYPE_HEAD            = 1;
    public const int MONSTER_PARTS_TYPE_BODY            = 2;
    public const int MONSTER_PARTS_TYPE_TAIL            = 3;
#endregion

#region オーブ/ほかほかオーブ
    /// <summary>
    /// Gacha type 0 means none. The tutorial draw has its own value, 4, which is unrelated to the
    /// tutorial values in the quest sets.
    /// </summary>
    public const int GACHA_TYPE_NONE                    = 0;                                        // なし
    public const int GACHA_TYPE_NORMAL                  = 1;                                        // 通常>オーブ
    public const int GACHA_TYPE_PREMIUM                 = 2;                                        // 限定>ほかほかオーブなど
    public const int GACHA_TYPE_EVENT                   = 3;                                        // 期間限定>ゆるふわなどほかほかオーブ
    public const int GACHA_TYPE_TUTORIAL                = 4;                                        // チュートリアル用
#endregion
#region オーブポイント種別
    /// <summary>
    /// Point type 0 means none; free count is 1 and item count is 2.
    /// </summary>
    public const int GACHA_POINT_TYPE_NONE              = 0;                                        // なし
    public const int GACHA_POINT_TYPE_FREE              = 1;                                        // 無料枚数
    public const int GACHA_POINT_TYPE_ITEM              = 2;                                        // アイテム数
#endregion

#region ガシャマスタ表示種類
    /// <summary>
    /// The feature cells use the same layout as MEDAL_TRADE_CELL: 0 none, 1 set, 2 single and 3
    /// item.
    /// </summary>
    public const int GACHA_FEATURE_CELL_INVALID         = 0;                                        // なし
    public const int GACHA_FEATURE_CELL_SET             = 1;                                        // オーブ(セット)
    public const int GACHA_FEATURE_CELL_SINGLE          = 2;                                        // オーブ(アイテム)
    public const int GACHA_FEATURE_CELL_ITEM            = 3;                                        // アイテム
#endregion

#region メダル交換タブ種別
    /// <summary>
    /// Tabs 1 to 3 (equip, material, other) match BANNER_JUMP_MEDAL_EXCHANGE_EQUIP to _OTHER (10 to
    /// 12) at an offset of 9. For example, MEDAL_TRADE_TAB_EQUIP 1 + 9 = 10.
    /// </summary>
    public const int MEDAL_TRADE_TAB_INVALID            = 0;                                        // なし
    public const int MEDAL_TRADE_TAB_EQUIP              = 1;                                        // 装備
    public const int MEDAL_TRADE_TAB_MATERIAL           = 2;                                        // 素材
    public const int MEDAL_TRADE_TAB_OTHER              = 3;                                        // その他
#endregion

#region メダル交換表示種類
    /// <summary>
    /// The cell layout matches GACHA_FEATURE_CELL: 0 none, 1 set, 2 single gear and 3 item.
    /// </summary>
    public const int MEDAL_TRADE_CELL_INVALID           = 0;                                        // なし
    public const int MEDAL_TRADE_CELL_SET               = 1;                                        // 武具帯
    public const int MEDAL_TRADE_CELL_SINGLE_GEAR       = 2;                                        // 武具(アイテム)
    public const int MEDAL_TRADE_CELL_SINGLE_ITEM       = 3;                                        // アイテム
#endregion

#region アルケミータブ種別
    /// <summary>
    /// Alchemy tabs start at 0 with GEAR and have no none entry, so a default int of 0 selects the
    /// gear tab.
    /// </summary>
    public const int ALCHEMY_TAB_GEAR                   = 0;                                        // 装備
    public const int ALCHEMY_TAB_SEALED                 = 1;                                        // 封印
    public const int ALCHEMY_TAB_EVENT                  = 2;                                        // イベント
    public const int ALCHEMY_TAB_OTHER                  = 3;                                        // その他
#endregion

#region アルケミーラインナップ表示種類
    /// <summary>
    /// Lineup types start at 1, so 0 matches no lineup type.
    /// </summary>
    public const int ALCHEMY_LINEUP_TYPE_GEAR           = 1;                                        // 武具(アイテム)
    public const int ALCHEMY_LINEUP_TYPE_GEAR_SET       = 2;                                        // 武具帯
    public const int ALCHEMY_LINEUP_TYPE_TEXT           = 3;                                        // テキスト
#endregion

#region アルケミー景品種別
    /// <summary>
    /// Item types start at 1: single, set and random. The numbering does not follow the lineup
    /// types above, where 1 is a single gear and 2 a gear set.
    /// </summary>
    public const int ALCHEMY_ITEM_TYPE_SINGLE           = 1;
    public const int ALCHEMY_ITEM_TYPE_SET              = 2;
    public const int ALCHEMY_ITEM_TYPE_RANDOM           = 3;
#endregion

#region フレンド基本情報

    /// <summary>
    /// At 60 seconds a minute, the two time limits below are 600 and 1800 seconds, so found-friend
    /// entries (10 minutes) expire sooner than an offer (30 minutes).
    /// </summary>
    public const int FRIEND_OFFER_MAX                   = 50;                                       // 募集数の最大（距離検索用）
    public const int NEAR_FRIEND_IN_TIME                = 10;                                       // 見つかったフレンド情報有効期限（分）
    public const int NEAR_FRIEND_LIMIT_TIME             = 30;                                       // フレンド募集有効期限（分）

    // タイプ
	public const int	FRIEND_TYPE_NORMAL			    = 0;		                                // スマートフォン
	public const int	FRIEND_TYPE_REAL	            = 1;		                                // エデンメール

    // お気に入り状態
	public const int	FRIEND_FAVORITE_OFF		        = 0;		                                // お気に入り「設定なし」
	/// <summary>
	/// Favorite off is 0, so an unset flag reads as not a favorite; the set acts as a boolean with
	/// 1 for on.
	/// </summary>
	public const int	FRIEND_FAVORITE_ON		        = 1;		                                // お気に入り「設定あり」

    // 関係タイプ
	public const int	FRIEND_RELATION_NOT_FRIEND      = 0;	                                    // さんかげ
	/// <summary>
	/// Relation 0 means not a friend. FRIEND_RELATION_MAX (4) is one past REQUEST (3) and can size
	/// a per-relation array.
	/// </summary>
	public const int	FRIEND_RELATION_FRIEND	        = 1;	                                    // モンスト友達
	public const int	FRIEND_RELATION_REAL_FRIEND     = 2;	                                    // リアル友達
	public const int	FRIEND_RELATION_REQUEST	        = 3;	                                    // リクエスト
    public const int	FRIEND_RELATION_MAX             = 4;	                                    // 最大

    // アクティビティ
	public const int	FRIEND_ACTIVITY_NONE		    = 0;		                                // none
	/// <summary>
	/// Activity 0 means no activity; FRIEND_ACTIVITY_MAX (2) is one past ROOM_READY.
	/// </summary>
	public const int	FRIEND_ACTIVITY_ROOM_READY	    = 1;		                                // ルーム募集中
    public const int	FRIEND_ACTIVITY_MAX             = 2;		                                // 最大

    // 募集結果ステータス
	public const int	FRIEND_OFFER_RESULT_REGISTED	            = 0;		                        // 待受
	/// <summary>
	/// Offer result 0 means the offer is still registered; 1 and 2 are the two reward outcomes.
	/// </summary>
	public const int	FRIEND_OFFER_RESULT_FORMED_FRIEND	        = 1;		                        // モンスト友達報酬GET
	public const int	FRIEND_OFFER_RESULT_FORMED_REAL_FRIEND  	= 2;		                        // リアル友達報酬GET

#endregion

#region クエスト

#region クエストアイコン
    /// <summary>
    /// Quest icon 0 hides the icon; 1 to 3 choose which icon is shown.
    /// </summary>
    public const int QUEST_ICON_NONE = 0;//非表示
    public const int QUEST_ICON_NORMAL = 1;//ノーマル
    public const int QUEST_ICON_BOSS = 2;//BOSS
    public const int QUEST_ICON_GACHA = 3;//ガチャ
#endregion

#region イベントクエスト種類
    /// <summary>
    /// EVENT_QUEST_NONE is 0, while EVENT_QUEST_INVALID, for error cases, is 10 in the middle of
    /// the list. A test for an invalid event quest therefore compares with 10, not 0, and the
    /// values after it continue from 11.
    /// </summary>
    public const int    EVENT_QUEST_NONE            = 0;                                    // なし
    public const int    EVENT_QUEST_WEEK            = 1;                                    // 週替り
    public const int    EVENT_QUEST_LIMITED         = 2;                                    // 限定
    public const int    EVENT_QUEST_GOLD            = 3;                                    // GOLD
    public const int    EVENT_QUEST_EXP             = 4;                                    // EXP
    public const int    EVENT_QUEST_INVASION        = 5;                                    // 侵攻
    public const int    EVENT_QUEST_TUTORIAL        = 6;                                    // チュートリアル用
    public const int    EVENT_QUEST_AREA            = 7;                                    // エリア
    public const int    EVENT_QUEST_SUPER_LIMITED   = 8;                                    // 超限定
    public const int    EVENT_QUEST_SUPER_INVATION  = 9;                                    // 超侵攻
    public const int    EVENT_QUEST_INVALID         = 10;                                   // エラー時用
    public const int    EVENT_QUEST_RANKING         = 11;                                   // ランキングクエスト
    /// <summary>
    /// SPECIAL (12) and MEMORIAL (13) continue the numbering after RANKING (11), with no gap.
    /// </summary>
    public const int EVENT_QUEST_SPECIAL        = 12;
    public const int EVENT_QUEST_MEMORIAL       = 13;
    public const int EVENT_QUEST_CHALLENGE      = 14;                                   // 挑戦ﾓﾝｽﾀｰﾗｯｼｭ
    public const int EVENT_QUEST_GUILD          = 15;                                   // 団結ﾓﾝｽﾀｰﾗｯｼｭ
    public const int EVENT_QUEST_GVG            = 16;                                   // ｷﾞﾙﾄﾞｾﾞﾈｼｽ
#endregion

#region イベントクエスト表示種類
    /// <summary>
    /// Display type 0 is a contest and 1 an event quest; there is no none entry, so a default 0
    /// means contest.
    /// </summary>
    public const int    RANKING_EVENT_TYPE_CONTEST           = 0;                               // コンテスト回想
    public const int    RANKING_EVENT_TYPE_EVENT_QUEST       = 1;                               // イベントクエスト回想
#endregion

#region イベントクエストスコア種類
    /// <summary>
    /// Score type 0 is points and 1 is time, so an unset score type reads as points.
    /// </summary>
    public const int EVENT_QUEST_SCORE_TYPE_POINT       = 0;                // ポイント
    public const int EVENT_QUEST_SCORE_TYPE_TIME        = 1;                // タイム
#endregion

#region イベントクエスト報酬種類
    /// <summary>
    /// Reward types reuse the score types' 0 (point) and 1 (time) and add 2 for guild points.
    /// </summary>
    public const int EVENT_QUEST_REWARD_TYPE_POINT       = 0;                // ポイント
    public const int EVENT_QUEST_REWARD_TYPE_TIME        = 1;                // タイム
    public const int EVENT_QUEST_REWARD_TYPE_GUILD_POINT = 2;                // 団結繁栄度
#endregion

#region イベントクエストランキング回数種類
    /// <summary>
    /// Round 0 is the current ranking and 1 the previous one, the same numbering as
    /// PVP_RANKING_ROWND.
    /// </summary>
    public const int EVENT_QUEST_RANKING_ROWND_NOW      = 0;                // 現在
    public const int EVENT_QUEST_RANKING_ROWND_LAST     = 1;                // 前回
#endregion

#region イベントクエストランキング表示範囲種類
    /// <summary>
    /// Ranges 0 to 2 (all, friend, guild) match PVP_RANKING_RANGE 0 to 2. The value 3 differs: time
    /// here, rival in the PVP set.
    /// </summary>
    public const int EVENT_QUEST_RANKING_RANGE_ALL      = 0;                // 全体
    public const int EVENT_QUEST_RANKING_RANGE_FRIEND   = 1;                // フレンド
    public const int EVENT_QUEST_RANKING_RANGE_GUILD    = 2;                // ギルド
    public const int EVENT_QUEST_RANKING_RANGE_TIME     = 3;                // タイム

#endregion

#region クエスト種類
    /// <summary>
    /// QUEST_TYPE_MAX (12) is one past QUEST_TYPE_CONTEST (11). QUEST_TYPE_COMPE (5) and
    /// QUEST_TYPE_CONTEST (11) are distinct values.
    /// </summary>
    public const int    QUEST_TYPE_NONE             = 0;             // なし
    public const int    QUEST_TYPE_NORMAL           = 1;             // 一般
    public const int    QUEST_TYPE_GACHA            = 2;             // 聖域
    public const int    QUEST_TYPE_EVENT            = 3;             // イベント
    public const int    QUEST_TYPE_TUTORIAL         = 4;             // チュートリアル
    public const int    QUEST_TYPE_COMPE            = 5;             // コンテスト
    public const int    QUEST_TYPE_ADVENT           = 6;             // アドベント
    public const int    QUEST_TYPE_GVG              = 7;             // GVG
    public const int    QUEST_TYPE_TOWER            = 8;             // タワー
    public const int    QUEST_TYPE_REGION           = 9;             // リージョン
    public const int    QUEST_TYPE_PVP              = 10;            // PVP
    public const int    QUEST_TYPE_CONTEST          = 11;            // コンテストクエスト
    public const int    QUEST_TYPE_MAX              = 12;            // 最大
#endregion

#region クエストアイコン
    /// <summary>
    /// Notice 0 shows nothing; 1 shows a badge and 2 the frog tab.
    /// </summary>
    public const int    QUEST_NOTICE_NONE           = 0;             // なし
    public const int    QUEST_NOTICE_BADGE          = 1;             // バッジ
    public const int    QUEST_NOTICE_FROG           = 2;             // かえるタブ
#endregion

#region クエストクラス
    /// <summary>
    /// Quest classes rise with difficulty from 1 to 7, so a numeric comparison orders them from
    /// easiest to hardest; 0 means none.
    /// </summary>
    public const int    QUEST_CLASS_NONE                = 0;                    // なし
	public const int	QUEST_CLASS_LOW                 = 1;                    // 難易度｜かんたん
	public const int	QUEST_CLASS_MIDDLE              = 2;                    // 難易度｜ふつう
	public const int	QUEST_CLASS_HIGH                = 3;                    // 難易度｜むずかしい
	public const int	QUEST_CLASS_SUPERHARD           = 4;                    // 難易度｜スーパーハード	
	public const int	QUEST_CLASS_ULTIMATE            = 5;                    // 難易度｜アルティメット
	public const int	QUEST_CLASS_HELL                = 6;                    // 難易度｜インフェルノ
	public const int	QUEST_CLASS_DESTROY             = 7;                    // 難易度｜デストロイ

#endregion

#region クエスト プレイ制限種
    /// <summary>
    /// Play limit 0 allows both modes; 1 allows solo only and 2 multiplayer only.
    /// </summary>
    public const int    QUEST_PLAY_LIMIT_NONE          = 0;        // なし
    public const int    QUEST_PLAY_LIMIT_SOLO          = 1;        // ソロのみ
    public const int    QUEST_PLAY_LIMIT_MULTI         = 2;        // マルチのみ
#endregion

#endregion

#region ワールドID
    /// <summary>
    /// World IDs are the chapter number times 100, so chapter 4 is 400, and dividing a world ID by
    /// 100 gives its chapter.
    /// </summary>
    public const int WORLD_ID_CHAPTER01 = 100;          // ChapterⅠ	             
    public const int WORLD_ID_CHAPTER02 = 200;          // ChapterⅡ        
    public const int WORLD_ID_CHAPTER03 = 300;          // ChapterⅢ          
    public const int WORLD_ID_CHAPTER04 = 400;          // ChapterⅣ         
    public const int WORLD_ID_CHAPTER05 = 500;          // ChapterⅤ         
    public const int WORLD_ID_CHAPTER06 = 600;          // ChapterⅥ         
#endregion

#region イベントタブ
    /// <summary>
    /// Tab 0 means none; attention, material and resource are 1 to 3.
    /// </summary>
    public const int EVENT_TAB_NONE = 0;                    //なし
	public const int EVENT_TAB_ATTENTION = 1;				// 注目
	public const int EVENT_TAB_MATERIAL = 2;				// 素材
	public const int EVENT_TAB_RESOURCE = 3;				// 資源
#endregion

#region クエスト報酬アイコン
    /// <summary>
    /// Reward icon 0 shows none; 1 to 3 choose gear, CP or a gear set.
    /// </summary>
    public const int    QUEST_REWARD_ICON_NONE          = 0;             // なし
    public const int    QUEST_REWARD_ICON_BOX           = 1;             // 武具
    public const int    QUEST_REWARD_ICON_CP            = 2;             // CP
    public const int    QUEST_REWARD_ICON_SET           = 3;             // 武具セット
#endregion

#region クエストボーナス効果種類
    /// <summary>
    /// Affect type 0 means none; the item drop rate boost is the only effect defined.
    /// </summary>
    public const int    QUEST_BONUS_AFFECT_TYPE_NONE       = 0;         // なし
    public const int QUEST_BONUS_AFFECT_TYPE_ITEM_DROP_RATE_UP  = 1;        // アイテムドロップ率UP

    /// <summary>
    /// Bonus targets start at 0 for the player, so an unset target reads as the player rather than
    /// the party.
    /// </summary>
    public const int    QUEST_BONUS_TARGET_TYPE_PLAYER         = 0;     // プレイヤー
    public const int    QUEST_BONUS_TARGET_TYPE_PARTY          = 1;     // パーティー
#endregion

#region 賞品種別
    /// <summary>
    /// PRIZE_TYPE_MAX (10) is one past PRIZE_TYPE_GEM (9) and counts every value from 0, so it
    /// sizes a per-prize-type array.
    /// </summary>
    public const int    PRIZE_TYPE_NONE             = 0;            // なし
    public const int    PRIZE_TYPE_GEAR             = 1;            // 武具型
    public const int    PRIZE_TYPE_ORB              = 2;            // オーブ
    public const int    PRIZE_TYPE_ITEM             = 3;            // アイテム
    public const int    PRIZE_TYPE_CP               = 4;            // CP
    public const int    PRIZE_TYPE_SOUL             = 5;            // ソウル
    public const int    PRIZE_TYPE_ORB_RECIPE       = 6;            // オーブレシピ
    public const int    PRIZE_TYPE_PRIZEPACK        = 7;            // レアガチャ
    public const int    PRIZE_TYPE_DEGREE           = 8;            // 栄冠勲章
    public const int    PRIZE_TYPE_GEM              = 9;            // ジェム
    public const int    PRIZE_TYPE_MAX              = 10;           // 最大アイテム種数
#endregion

#region ショップアイテム効果種類
    /// <summary>
    /// Effect 0 means none; 1 to 8 each name one effect with no gaps.
    /// </summary>
    public const int    SHOPITEM_EFFECT_NONE                  = 0;     // なし
    public const int    SHOPITEM_EFFECT_ITEM                  = 1;     // アイテム
    public const int    SHOPITEM_EFFECT_CARD_CAPACITY_UP       = 2;     // 上限増量
    public const int    SHOPITEM_EFFECT_RECOVER_STAMINA        = 3;     // スタミナ回復
    public const int    SHOPITEM_EFFECT_RECOVER_POWER          = 4;     // 気力回復
    public const int    SHOPITEM_EFFECT_CONTINUE              = 5;     // コンテニュー
    public const int    SHOPITEM_EFFECT_GEAR                  = 6;     // 武具
    public const int    SHOPITEM_EFFECT_ORB                   = 7;     // オーブ
    public const int    SHOPITEM_EFFECT_PRIZE_PACK            = 8;     // レアガチャ
#endregion

#region ショップアイテムカテゴリ種類
    /// <summary>
    /// Category 0 means none; the three box categories take 3 to 5 together.
    /// </summary>
    public const int    SHOPITEM_CATEGORY_NONE                        = 0;     // なし
    public const int    SHOPITEM_CATEGORY_RECOVER_STAMINA             = 1;     // スタミナ回復
    public const int    SHOPITEM_CATEGORY_CARD_CAPACITY_UP            = 2;     // 武具使用上限
    public const int    SHOPITEM_CATEGORY_BOX_NORMAL                  = 3;     // ノーマルレアガチャ
    public const int    SHOPITEM_CATEGORY_BOX_GOLD                    = 4;     // ゴールドレアガチャ
    public const int    SHOPITEM_CATEGORY_BOX_SILVER                  = 5;     // シルバーレアガチャ
    public const int    SHOPITEM_CATEGORY_ITEM                        = 6;     // 消費アイテム
#endregion


#region CP購入特典種別
    /// <summary>
    /// Add type 0 means none; 1 to 4 choose when the purchase bonus applies.
    /// </summary>
    public const int CP_BUY_PRIZE_ADD_TYPE_NONE = 0;            //なし
    public const int CP_BUY_PRIZE_ADD_TYPE_ALWAYS = 1;          //常時
    public const int CP_BUY_PRIZE_ADD_TYPE_DAILY = 2;           //日替わり
    public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_IN_CAMPAIGN = 3;//初回キャンペーン内
    public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_FROM_BEGIN = 4;//初回常時

    /// <summary>
    /// Buy condition 0 means none. 1 counts one user's purchases, and 2 a total over all users.
    /// </summary>
    public const int SHOP_BUY_CONDITION_NONE = 0;               //条件なし
    public const int SHOP_BUY_CONDITION_USER_COUNT = 1;         //1ユーザー内の購入数が条件を満たしたら
    public const int SHOP_BUY_CONDITION_ALL_USER_SUM = 2;       //全ユーザー中での消費での数が条件を満たしたら
#endregion

#region CP購入特典区分
    /// <summary>
    /// Category 0 means none; 1 to 3 are the bonus categories.
    /// </summary>
    public const int CP_BUY_PRIZE_ADD_CATEGORY_NONE         = 0;//なし
    public const int CP_BUY_PRIZE_ADD_CATEGORY_BEGINNER     = 1;//初回購入特典
    public const int CP_BUY_PRIZE_ADD_CATEGORY_INCREASE     = 2;//増量キャンペーン
    public const int CP_BUY_PRIZE_ADD_CATEGORY_OMAKE        = 3;//セール中おまけ
#endregion

#region 武具収納数
    /// <summary>
    /// Storage grows in steps of 5 up to 400, which is 80 steps of 5. CARD_MAX_LIMIT (500) further
    /// down is a different constant.
    /// </summary>
    public const int CARD_EXTEND_NUM = 5;
    public const int CARD_EXTEND_MAX = 400;
#endregion

#region 栄冠勲章
    // カテゴリ
    public const int    DEGREE_CATEGORY_NONE       = 0;             // なし
    /// <summary>
    /// Degree category 0 means none; the real categories are 1 to 4.
    /// </summary>
    public const int    DEGREE_CATEGORY_HUNT       = 1;             // ハント
    public const int    DEGREE_CATEGORY_BATTLE     = 2;             // スタンダードバトル
    public const int    DEGREE_CATEGORY_GUILD      = 3;             // ギルドバトル
    public const int    DEGREE_CATEGORY_OTHERS     = 4;             // その他

    // レアリティ
    public const int DEGREE_RARITY_NONE = 0;        //なし
    /// <summary>
    /// Degree rarities rise from 1 (copper) to 4 (rainbow), so a higher number is a rarer medal.
    /// </summary>
    public const int DEGREE_RARITY_COPPER = 1;      //ブロンズ
    public const int DEGREE_RARITY_SILVER = 2;      //シルバー
    public const int DEGREE_RARITY_GOLD = 3;        //ゴールド
    public const int DEGREE_RARITY_RAINBOW = 4;     //レインボー
#endregion

#region ミッションテーブル

#region  ミッションカテゴリ
    /// <summary>
    /// Mission categories run without gaps from 0 (none) to 10 (event).
    /// </summary>
    public const int MISSION_NORMAL_CATEGORY_NONE = 0;       // なし
    public const int MISSION_NORMAL_CATEGORY_TUTORIAL = 1;       // チュートリアル
    public const int MISSION_NORMAL_CATEGORY_LOGIN = 2;       // ログイン
    public const int MISSION_NORMAL_CATEGORY_EVENT_QUEST = 3;       // イベントクエスト
    public const int MISSION_NORMAL_CATEGORY_GEAR_QUEST = 4;       // 武具クエスト
    public const int MISSION_NORMAL_CATEGORY_QUEST = 5;       // クエスト
    public const int MISSION_NORMAL_CATEGORY_GACHA = 6;       // ガチャ
    public const int MISSION_NORMAL_CATEGORY_EQUIP = 7;       // 装備
    public const int MISSION_NORMAL_CATEGORY_LEVEL = 8;       // ハンターレベル

    public const int MISSION_NORMAL_CATEGORY_OTHERS = 9;       // その他
    public const int MISSION_NORMAL_CATEGORY_EVENT = 10;    // イベント
#endregion

#region 開放メニュー
    /// <summary>
    /// Release menu values run without gaps from 0 (none) to 16 (orb evolve).
    /// </summary>
    public const int    RELEASE_MENU_NONE               = 0;     // なし
    public const int    RELEASE_MENU_GEAR_MARGE         = 1;     // 武具強化
    public const int    RELEASE_MENU_GEAR_SELL          = 2;     // 武具売却
    public const int    RELEASE_MENU_MEDAL_TRADE        = 3;     // メダル交換
    public const int    RELEASE_MENU_ORB_CREATE         = 4;     // オーブ作成
    public const int    RELEASE_MENU_ORB_EQUIP          = 5;     // オーブ装着
    public const int    RELEASE_MENU_EVENT_QUEST        = 6;     // イベントクエスト
    public const int    RELEASE_MENU_GEAR_QUEST         = 7;     // 武具クエスト
    public const int    RELEASE_MENU_GEAR_AWAKE         = 8;     // 覚醒
    public const int    RELEASE_MENU_SOUL_SELL          = 9;     // 魂売却
    public const int    RELEASE_MENU_DAILY_MISSION      = 10;    // 日替わりミッション
    public const int    RELEASE_MENU_ORB_SELL           = 11;    // オーブ売却
    public const int    RELEASE_MENU_GEAR_EVOLVE        = 12;    // 武具進化
    public const int    RELEASE_MENU_ORB                = 13;    // オーブ画面
    public const int    RELEASE_MENU_ADVENT_QUEST       = 14;    // アドベントクエスト
    public const int RELEASE_MENU_ORB_SLOT_GROW     = 15;    // オーブスロット成長
    public const int RELEASE_MENU_ORB_EVOLVE        = 16;    // オーブ進化
#endregion

#region タブ遷移
    /// <summary>
    /// Transition targets run without gaps from 0 to 26. Values 23 and 24 both lead to the event
    /// quest daily missions, differing only in the tab used.
    /// </summary>
    public const int    MISSION_TRANSITION_NONE                  = 0;     // なし
    public const int    MISSION_TRANSITION_TUTORIAL_BATTLE       = 1;     // チュートリアル戦闘
    public const int    MISSION_TRANSITION_QUEST                 = 2;     // クエスト
    public const int    MISSION_TRANSITION_GACHA                 = 3;     // ガチャ
    public const int    MISSION_TRANSITION_GEAR_EQUIP            = 4;     // 武具装着
    public const int    MISSION_TRANSITION_EVENT_QUEST           = 5;     // イベントクエスト
    public const int    MISSION_TRANSITION_GEAR_QUEST            = 6;     // 武具クエスト
    public const int    MISSION_TRANSITION_DAILY_MISSION         = 7;     // 日替わりミッション
    public const int    MISSION_TRANSITION_OPTION_PUSH           = 8;     // オプションプッシュボタンOn
    public const int    MISSION_TRANSITION_GEAR_MARGE            = 9;     // 武具強化
    public const int    MISSION_TRANSITION_GEAR_AWAKE            = 10;    // 覚醒
    public const int    MISSION_TRANSITION_GEAR_SELL             = 11;    // 武具売却
    public const int    MISSION_TRANSITION_ORB_CREATE            = 12;    // オーブ合成
    public const int    MISSION_TRANSITION_ORB_EQUIP             = 13;    // オーブ装着
    public const int    MISSION_TRANSITION_ORB_SELL              = 14;    // オーブ売却
    public const int    MISSION_TRANSITION_SOUL_SELL             = 15;    // 魂売却
    public const int    MISSION_TRANSITION_HOME                  = 16;    // ホーム画面
    public const int    MISSION_TRANSITION_STORE_DL              = 17;    // ストアDL誘導
    public const int    MISSION_TRANSITION_OPTION_REC            = 18;    // オプション⇒録画画面
    public const int    MISSION_TRANSITION_OPTION_PLAY           = 19;    // オプション⇒プレイ画面
    public const int    MISSION_TRANSITION_GEAR_EVOLVE           = 20;    // 武具進化
    public const int    MISSION_TRANSITION_ADVENT_QUEST          = 21;    // アドベント討伐
    public const int    MISSION_TRANSITION_GUILD_TOP             = 22;    // ギルドトップ画面
    public const int    MISSION_TRANSITION_EVENT_QUEST_DAILY     = 23;    // イベントクエスト毎日挑戦ミッション
    public const int    MISSION_TRANSITION_EVENT_QUEST_FROG      = 24;    // イベントクエスト毎日挑戦ミッション（タブかえる）
    public const int    MISSION_TRANSITION_TOWER_QUEST           = 25;    // タワー開催中バナー
    public const int    MISSION_TRANSITION_PVP                   = 26;    // PVPバナー
#endregion

#region 固定イベントミッション
    /// <summary>
    /// These fixed event mission IDs (8 to 12) and achievement IDs (103, 105, 106) are separate
    /// numberings; each achievement pairs with an event ID by name, not by any arithmetic.
    /// </summary>
    public const int    MISSION_EVENT_ID_STORE_REVIEW              = 8;  // ストアレビュー
    public const int    MISSION_EVENT_ID_MULTI_HOST                = 9;  // マルチプレイ（招待者）
    public const int    MISSION_EVENT_ID_MULTI_GUEST               = 10; // マルチプレイ（被招待者）
    public const int    MISSION_EVENT_ID_LOBI_REC                  = 11; // ロビ録り
    public const int    MISSION_EVENT_ID_LOBI_PLAY                 = 12; // ロビプレイ
    public const int MISSION_EVENT_ACHIEVEMENT_ID_STORE_REVIEW = 103;    // ストアレビュー(achievement)
    public const int MISSION_EVENT_ACHIEVEMENT_ID_LOBI_REC = 105;        // ロビ録り(achievement)
    public const int MISSION_EVENT_ACHIEVEMENT_ID_LOBI_PLAY = 106;       // ロビプレイ(achievement)
#endregion

#region マルチ招待遷移パラメータ
    /// <summary>
    /// Host is 0 and guest is 1, so an unset parameter reads as host.
    /// </summary>
    public const int    MISSION_TRANSITION_PARAM_MULTI_HOST         = 0;   // Host：ミッションフレンド表示非表示
    public const int    MISSION_TRANSITION_PARAM_MULTI_GUEST        = 1;   // Guest：ミッションフレンド表示非表示
#endregion
#endregion

#region バナー
#region ジャンプ種別
    /// <summary>
    /// Jump targets run without gaps from 0 (none) to 25 (contest). The medal exchange tab jumps 10
    /// to 12 are MEDAL_TRADE_TAB 1 to 3 plus 9.
    /// </summary>
    public const int    BANNER_JUMP_NONE                    = 0;         // なし
    public const int    BANNER_JUMP_WEBVIEW_WINDOW          = 1;         // WebView(ウィンドウ型)
    public const int    BANNER_JUMP_WEBVIEW_DIALOG          = 2;         // WebView(ダイアログ型)
    public const int    BANNER_JUMP_GACHA                   = 3;         // オーブ画面
    public const int    BANNER_JUMP_EVENT_QUEST             = 4;         // イベントクエスト
    public const int    BANNER_JUMP_SHOP                    = 5;         // ショップ画面
    public const int    BANNER_JUMP_MEDAL_EXCHANGE          = 6;         // メダル交換
    public const int    BANNER_JUMP_COMPE                   = 7;         // コンテスト
    public const int    BANNER_JUMP_BROWSER                 = 8;         // WebView(ウェブブラウザ)
    public const int    BANNER_JUMP_NOAH                    = 9;         // 運営コンテンツ
    public const int    BANNER_JUMP_MEDAL_EXCHANGE_EQUIP    = 10;        // メダル交換(装備)
    public const int    BANNER_JUMP_MEDAL_EXCHANGE_MATERIAL = 11;        // メダル交換(素材)
    public const int    BANNER_JUMP_MEDAL_EXCHANGE_OTHER    = 12;        // メダル交換(その他)
    public const int    BANNER_JUMP_ADVENT_QUEST            = 13;        // アドベントクエスト
    public const int    BANNER_JUMP_ALCHEMY_ADVENT_GEAR     = 14;        // アルケミー防具(限定)
    public const int    BANNER_JUMP_ALCHEMY_GEAR            = 15;        // アルケミー防具
    public const int    BANNER_JUMP_ALCHEMY_OTHER           = 16;        // アルケミー(その他)
    public const int    BANNER_JUMP_ALCHEMY_EVENT           = 17;        // アルケミー(イベント)
    public const int    BANNER_JUMP_EVENT_QUEST_ROTATION    = 18;        // イベント詳細(交互)
    public const int    BANNER_JUMP_EVENT_QUEST_FROG        = 19;        // イベント詳細(かえる)
    public const int    BANNER_JUMP_SHOP_PREMIUM            = 20;        // プレミアムサービス
    public const int    BANNER_JUMP_LAUNCH_BROWSER          = 21;        // WebView(起動ブラウザ)
    public const int    BANNER_JUMP_GVG                     = 22;        // GVG
    public const int    BANNER_JUMP_TOWER_QUEST             = 23;        // タワー
    public const int    BANNER_JUMP_PVP                     = 24;        // PVP
    public const int    BANNER_JUMP_CONTEST                 = 25;        // コンテスト
#endregion

#region ブラウザ種別
    /// <summary>
    /// Browser type 0 is the direct browser, so an unset type uses it.
    /// </summary>
    public const int    BANNER_BROWSER_TYPE_DIRECT          = 0;         // お家ブラウザ
    public const int    BANNER_BROWSER_TYPE_EDEN            = 1;         // エデブラウザ
#endregion
#endregion

#region ロード中バナー情報
    /// <summary>
    /// Loading info 0 shows nothing; 1 to 3 choose tips, defeat analysis or the tutorial banner.
    /// </summary>
    public const int    LOADING_INFO_NONE                   = 0;         // なし
    public const int    LOADING_INFO_TIPS                   = 1;         // ロード中info：Tips
    public const int    LOADING_INFO_LOSE                   = 2;         // ロード中info：敗北分析
    public const int    LOADING_INFO_TUTORIAL               = 3;         // ロード中info：チュートリアルバナー
#endregion

#region NGワード
    /// <summary>
    /// Scope 0 applies NG words everywhere, and 1 only to names.
    /// </summary>
    public const int    NG_WORD_SCOPE_ALL                  = 0;         // 全体
    public const int    NG_WORD_SCOPE_NAME                 = 1;         // 名前
#endregion

#region WEB基本情報
    // URL
    public const int    WEB_URL_NONE                = 0;             // なし
    /// <summary>
    /// WEB_URL values form one unbroken run from 0 to 58 across all the sub-groups below. The
    /// WEB_TYPE_ values at the end reuse 0 to 3 but are a separate set.
    /// </summary>
    public const int    WEB_URL_INFO                = 1;             // お知らせ
    public const int    WEB_URL_HELP                = 2;             // ヘルプ

    public const int    WEB_URL_INVITE              = 3;             // 招待
    public const int    WEB_URL_POLICY              = 4;             // プライバシーポリシー
    public const int    WEB_URL_SUPPORT             = 5;             // パソコン動作保障ページ
    public const int    WEB_URL_LAW                 = 6;             // 特定商法取引に基づく表示
    public const int    WEB_URL_APP_STORE           = 7;             // App Storeページ
    public const int    WEB_URL_GOOGLE_PLAY         = 8;             // Google Play Storeページ

    //ヘルプ用
    public const int    WEB_URL_HELP_LOCATION       = 9;             // 世界地図
    public const int    WEB_URL_ADVENT_QUEST_HELP   = 10;             // アドベントクエスト
    public const int    WEB_URL_EVENT_SCHEDULE      = 11;            // イベントスケジュール

    //ヘルプ用(メニュー)
    public const int    WEB_URL_HELP_MENU_INFORMATION   = 12;
    public const int    WEB_URL_HELP_MENU_TUTORIAL      = 13;           // チュートリアル
    public const int    WEB_URL_HELP_MENU_HELP          = 14;           // ヘルプ（全体）
    public const int    WEB_URL_HELP_MENU_PROFILE       = 15;           // プロフィール
    public const int    WEB_URL_HELP_MENU_ITEM          = 16;           // アイテム
    public const int    WEB_URL_HELP_MENU_FRIEND        = 17;           // フレンド
    public const int    WEB_URL_HELP_MENU_BLACKLIST     = 18;           // ブラックリスト
    public const int    WEB_URL_HELP_MENU_CHANGEPLATFORM= 19;           // 機種変更
    public const int    WEB_URL_HELP_MENU_LOBISETTING   = 20;           // エデンロビ設定
    public const int    WEB_URL_HELP_MENU_LOBIPLAY      = 21;           // エデンロビプレイ
    public const int    WEB_URL_HELP_MENU_NOTICE        = 22;           // 通知
    public const int    WEB_URL_HELP_MENU_OPTION        = 23;           // オプション
    public const int    WEB_URL_HELP_MENU_DICTIONARY    = 24;           // ヘルプ（辞典）
    public const int    WEB_URL_HELP_MENU_INVITE        = 25;           // 招待
    public const int    WEB_URL_HELP_MENU_HISTORY       = 26;           // ヘルプ（履歴ページ
    public const int    WEB_URL_HELP_MENU_LICENSE       = 27;             // ヘルプ（ライセンス表記ページ）
    public const int    WEB_URL_HELP_MENU_DOWNLOAD      = 28;             // ヘルプ（ダウンロードコンテンツ確認）
    //追加
    public const int    WEB_URL_HELP_MENU_POLICY        = 29;           // プライバシーポリシーページ
    public const int    WEB_URL_HELP_MENU_SUPPORT       = 30;           // サポートページ
    //ヘルプ武具
    public const int    WEB_URL_HELP_GEAR_EQUIP         = 31;           // ｽﾄｰﾘｰ_武具装着
    public const int    WEB_URL_HELP_GEAR_STRENGS       = 32;           // ｽﾄｰﾘｰ_武具強化
    public const int    WEB_URL_HELP_GEAR_AROUSAL       = 33;           // ｽﾄｰﾘｰ_武具上限突破
    public const int    WEB_URL_HELP_GEAR_EVOLUTION     = 34;           // ｽﾄｰﾘｰ_武具進化
    public const int    WEB_URL_HELP_GEAR_DELIVERY      = 35;           // ｽﾄｰﾘｰ_武具納品
    public const int    WEB_URL_HELP_GEAR_BOX           = 36;           // ｽﾄｰﾘｰ_宝箱武具獲得
    //オーブソウル図鑑
    public const int    WEB_URL_HELP_ORB_MENU           = 37;           // ｽﾄｰﾘｰ_ヘルプ｜オーブ
    public const int    WEB_URL_HELP_SOUL_MENU          = 38;           // ｽﾄｰﾘｰ_ヘルプ｜ソウル図鑑
    public const int    WEB_URL_HELP_MONSTER_DICTIONARY = 39;           // ヘルプ｜モンスター辞典
    //追加２
    public const int    WEB_URL_HELP_QUEST_MENU         = 40;           // ヘルプ｜クエスト
    //マルチ補足
    public const int    WEB_URL_HELP_URL_MULTI          = 41;           // ヘルプ｜マルチプレイ補足
    //ミッション
    public const int    WEB_URL_HELP_MEDAL_EXCHANGE     = 42;           // メダル交換所
    //アルケミ補足
    public const int    WEB_URL_HELP_ALCHEY             = 43;           // ヘルプ｜アルケミ補足
    //プレミアムサービスページ
    public const int WEB_URL_PREMIUM_PACK = 44;
    //GUILD
    public const int WEB_URL_HELP_GUILD_HOME = 45;
    public const int WEB_URL_HELP_GUILD_MAKE = 46;
    //ギルド対決
    public const int WEB_URL_GVG_INFO = 47;       //ギルド対決情報
    public const int WEB_URL_HELP_GVG = 48;       //ギルド対決ヘルプ
    //配合
    public const int WEB_URL_HELP_GEAR_BREED    = 49;       //武具配合ヘルプ
    // メニュースクリーンショット
    public const int WEB_URL_HELP_GEAR_MENU     = 50;       //武具メニューヘルプ
    //オーブスロット
    public const int WEB_URL_HELP_GEAR_ORBSLOT     = 51;       //オーブスロットヘルプ
    //タワー
    public const int WEB_URL_HELP_TOWER_QUEST   = 52;       //タワーヘルプ
    //PVP
    public const int WEB_URL_HELP_PVP           = 53;       //PVPヘルプ
    //シナリオストーリーリニューアルでのみ使用（文言はヘルプ｜ゲーム説明となる）
    public const int WEB_URL_HELP_MENU_SCENARIO = 54;       //ヘルプ｜シナリオストーリー
    //コンテスト
    public const int WEB_URL_CONTEST_INFO       = 55;       //コンテスト情報
    public const int WEB_URL_HELP_CONTEST       = 56;       //コンテストヘルプ
    //カテゴリボーナスの効果
    public const int WEB_URL_GEAR_CATEGORY_BONUS= 57;       //武具カテゴリボーナス専用ページ
    //アドベント激変
    public const int WEB_URL_ADVENT_CAPTURE_INFO= 58;       //戦利品獲得率アップ説明専用ページ
    /// <summary>
    /// WEB_TYPE_ shares this region with the WEB_URL_ codes but is independent of them: its 0 to 3
    /// say how a page is shown, not which page.
    /// </summary>
    public const int WEB_TYPE_NONE              = 0;             // なし
    public const int WEB_TYPE_WINDOW            = 1;             // window型
    public const int WEB_TYPE_DIALOG            = 2;             // dialog型
    public const int WEB_TYPE_BROWSER           = 3;             // ブラウザ
#endregion

#region バトル
    // ラウンド結果
    public const int    BATTLE_ROUND_RESULT_NONE        = 0;        // なし
    /// <summary>
    /// Round results and battle results share 0 none, 1 win, 2 lose and 4 retire. They differ only
    /// at 3: a monster escaping ends a round, and time up ends a battle.
    /// </summary>
    public const int    BATTLE_ROUND_RESULT_WIN         = 1;        // 勝利
    public const int    BATTLE_ROUND_RESULT_LOSE        = 2;        // 敗北
    public const int BATTLE_ROUND_RESULT_MONSTER_ESCAPED = 3;// モンスター逃亡
    public const int    BATTLE_ROUND_RESULT_RETIRE      = 4;        // リタイア

    // 戦闘結果
    public const int    BATTLE_RESULT_NONE              = 0;        // なし
    /// <summary>
    /// Battle result 0 means none, so a battle with no result set reads as none rather than as a
    /// win.
    /// </summary>
    public const int    BATTLE_RESULT_WIN               = 1;        // 勝利
    public const int    BATTLE_RESULT_LOSE              = 2;        // 敗北
    public const int    BATTLE_RESULT_TIMEUP            = 3;        // タイムアップ
    public const int    BATTLE_RESULT_RETIRE            = 4;        // リタイア

    // AI
    public const int NPC_AI_TYPE_BALANCE                = 0;         // バランス
    /// <summary>
    /// AI type 0 is balance, so an NPC whose type was never set plays balanced.
    /// </summary>
    public const int NPC_AI_TYPE_ATTACK                 = 1;         // 強攻撃
    public const int NPC_AI_TYPE_DEFENCE                = 2;         // 防御
#endregion

#region アドベントクエスト
    // キースロット状態
    public const int ADVENT_KEY_STATUS_NONE             = 0;         // なし
    /// <summary>
    /// Key slot status 0 means none; 1 and 2 tell whether the medal has been obtained.
    /// </summary>
    public const int ADVENT_KEY_STATUS_NOT_GET          = 1;         // 勲章未取得
    public const int ADVENT_KEY_STATUS_GET              = 2;         // 勲章取得済み

    /// <summary>
    /// Cut-in 0 shows none; 1 and 2 are the tutorial and first-clear cut-ins.
    /// </summary>
    public const int ADVENT_QUEST_CUTIN_NONE            = 0   ;         // なし
    public const int ADVENT_QUEST_CUTIN_TUTORIAL        = 1   ;         // チュートリアル戦闘
    public const int ADVENT_QUEST_CUTIN_FIRST_CLEAR     = 2   ;         // 初クリア

    /// <summary>
    /// Open state 0 means none, 1 that the quest is showing, and 2 that it appeared but is not
    /// showing now.
    /// </summary>
    public const int ADVENT_QUEST_OPEN_NONE             = 0   ;         // なし
    public const int ADVENT_QUEST_OPEN_ACTIVE           = 1   ;         // 出現中
    public const int ADVENT_QUEST_OPEN_ACTIVE_DISABLE   = 2   ;         // 出現したが今は出てない

#endregion

#region アイテム
    // タブ
    public const int ITEM_TAB_NONE = 0;                     //なし
    /// <summary>
    /// Item tabs run from 0 (none) to 5 (event).
    /// </summary>
    public const int ITEM_TAB_ITEM = 1;                     //アイテム
    public const int ITEM_TAB_KEY = 2;                      //宝箱
    public const int ITEM_TAB_TICKET = 3;                   //宝箱
    public const int ITEM_TAB_ADVENT = 4;                   //アドベント
    public const int ITEM_TAB_EVENT = 5;                     //イベント

    // 表示種別
    public const int ITEM_SHOW_SHOW = 0;                    // 表示
    /// <summary>
    /// ITEM_SHOW_SHOW is 0, so an unset show setting displays the item. HIDE_ZERO (2) hides it only
    /// when the count is 0, while HIDE (1) always hides it.
    /// </summary>
    public const int ITEM_SHOW_HIDE = 1;                    // 非表示
    public const int ITEM_SHOW_HIDE_ZERO = 2;               // 0個は非表示
#endregion

#region サポート
    // 対象オブジェクト
    public const int SUPPORT_OBJ_NONE = 0; 
    /// <summary>
    /// Support objects run without gaps from 0 (none) to 9 (egg).
    /// </summary>
    public const int SUPPORT_OBJ_GOLD = 1;                  // ゴールド
    public const int SUPPORT_OBJ_SOUL = 2;                  // ソウル
    public const int SUPPORT_OBJ_GEAR = 3;                  // 装備
    public const int SUPPORT_OBJ_EXP = 4;                   // 経験値
    public const int SUPPORT_OBJ_ORB = 5;                   // オーブ
    public const int SUPPORT_OBJ_ORB_RECIPE = 6;            // オーブレシピ
    public const int SUPPORT_OBJ_MATERIAL = 7;              // 素材
    public const int SUPPORT_OBJ_ITEM = 8;                  // アイテム
    public const int SUPPORT_OBJ_EGG = 9;                  // モンスターのたまご
#endregion

#region ギルド
    //文字数
    public const int GUILD_NAME_LENGTH_MAX = 8;
    /// <summary>
    /// The guild name limit of 8 equals USER_NAME_LENGTH_MAX, and the comment limit of 100 is
    /// independent of the log line limit of 88 below.
    /// </summary>
    public const int GUILD_COMMENT_LENGTH_MAX = 100;
    
    //ログ記録数・文字数
    public const int GUILD_LOG_GET_NUM = 200;
    /// <summary>
    /// Logs are fetched 200 at a time, with 88 as the length cap per entry; the interval value 600
    /// carries no unit in this file.
    /// </summary>
    public const int GUILD_LOG_LENGTH_MAX = 88;
    public const int GUILD_LOG_INTERVAL = 600;

    //ギルドコード
    public const int GUILD_CODE_LENGTH_MAX = 9;

    //加入状態
    public const int GUILD_JOIN_STATUS_NONE     = 0; //ギルド未加入
    /// <summary>
    /// Join status moves from 0 (not joined) to 1 (request pending) to 2 (joined); an unset field
    /// reads as not joined.
    /// </summary>
    public const int GUILD_JOIN_STATUS_REQUEST  = 1; //加入申請状態
    public const int GUILD_JOIN_STATUS_JOIN     = 2; //ギルド加入済み

    //ギルド結成時に選択可能な神殿種類
    public const int GUILD_SHRINE_BUILDING_NONE     = 0; // 未所有
    /// <summary>
    /// Shrines 1 to 5 follow the ATTRIBUTE_ order and values (fire, water, wood, light, dark), so
    /// ATTRIBUTE_WOOD (3) and GUILD_SHRINE_BUILDING_WOOD (3) match; 6 is the HP shrine, which has
    /// no attribute counterpart.
    /// </summary>
    public const int GUILD_SHRINE_BUILDING_FIRE     = 1; // 火の神殿
    public const int GUILD_SHRINE_BUILDING_WATER    = 2; // 水の神殿
    public const int GUILD_SHRINE_BUILDING_WOOD     = 3; // 木の神殿
    public const int GUILD_SHRINE_BUILDING_LIGHT    = 4; // 光の神殿
    public const int GUILD_SHRINE_BUILDING_DARK     = 5; // 闇の神殿
    public const int GUILD_SHRINE_BUILDING_HP       = 6; // 生命の神殿

    //ログカテゴリ種類
    public const int GUILD_LOG_CATEGORY_NONE               = 0; // なし
    /// <summary>
    /// Log categories run without gaps from 0 (none) to 12 (stamp).
    /// </summary>
    public const int GUILD_LOG_CATEGORY_TALK               = 1; // 発言
    public const int GUILD_LOG_CATEGORY_SHRINE_LEVELUP     = 2; // 繁栄度
    public const int GUILD_LOG_CATEGORY_JOIN               = 3; // 加入
    public const int GUILD_LOG_CATEGORY_LEAVE              = 4; // 脱退
    public const int GUILD_LOG_CATEGORY_BANISH             = 5; // 追放
    public const int GUILD_LOG_CATEGORY_APPOINT            = 6; // 役職任命
    public const int GUILD_LOG_CATEGORY_DISMISSAL          = 7; // 解任
    public const int GUILD_LOG_CATEGORY_TRANSFER           = 8; // 譲渡
    public const int GUILD_LOG_CATEGORY_GUILD_LEVELUP      = 9; // ギルドレベル演出
    public const int GUILD_LOG_CATEGORY_INIT_FORMATION     = 10; // 初期投票結果
    public const int GUILD_LOG_CATEGORY_PRESTART_GVG       = 11; // 事前投票結果
    public const int GUILD_LOG_CATEGORY_STAMP              = 12; // スタンプ投稿

    //ギルド検索キー種類
    public const int GUILD_SEARCH_KEY_NONE          = 0; // なし
    /// <summary>
    /// Search key 0 means none; scale, level and GVG rank are 1 to 3.
    /// </summary>
    public const int GUILD_SEARCH_KEY_SCALE         = 1; // 規模
    public const int GUILD_SEARCH_KEY_LEVEL         = 2; // レベル
    public const int GUILD_SEARCH_KEY_GVG_RANK      = 3; // GVGランク

    //ギルドログ種類
    public const int GUILD_LOG_TYPE_NORMAL = 0; // 通常
    /// <summary>
    /// Log type 0 is a normal log and 1 a GVG log, so an unset type reads as normal.
    /// </summary>
    public const int GUILD_LOG_TYPE_GVG    = 1; // GVG
#endregion

#region ランキング
    //分類
    public const int RANKING_TYPE_NONE          = 0;           //なし
    /// <summary>
    /// Ranking type 0 means none; 1 is individual and 2 group.
    /// </summary>
    public const int RANKING_TYPE_INDIVIDUAL    = 1;           //個人
    public const int RANKING_TYPE_GUILD         = 2;           //集団

    //集計方式
    public const int RANKING_COUNT_STYLE_NONE   = 0;           //なし
    /// <summary>
    /// RANKING_COUNT_STYLE_MAX (2) is a real style, taking the maximum, not a count of styles.
    /// </summary>
    public const int RANKING_COUNT_STYLE_SUM    = 1;           //合計
    public const int RANKING_COUNT_STYLE_MAX    = 2;           //最大

    //ステータス
    public const int RANKING_STATUS_NONE        = 0; // 初期状態
    /// <summary>
    /// Ranking statuses run from 0 to 5.
    /// </summary>
    public const int RANKING_STATUS_PREPARE     = 1; // 終了前
    public const int RANKING_STATUS_START       = 2; // 活性
    public const int RANKING_STATUS_END         = 3; // 終了
    public const int RANKING_STATUS_WEB_RANKING = 4; // webランキング
    public const int RANKING_STATUS_PAST        = 5; // 過去の情報

    //ボタン状態
    public const int    RANKING_BUTTON_MODE_NONE         = 0;     // なし
    /// <summary>
    /// Button mode 0 means none and 1 hides the button; 2 and 3 choose real-time or web ranking.
    /// </summary>
    public const int    RANKING_BUTTON_MODE_DISABLE      = 1;     // 非表示
    public const int    RANKING_BUTTON_MODE_REALTIME     = 2;     // 順位更新
    public const int    RANKING_BUTTON_MODE_WEB          = 3;     // ウェブランキング
#endregion

#region 募集
    //募集条件
    public const int MATCHING_CONTINUE_LIMIT_NONE = 0;          //なし
    /// <summary>
    /// Continue limit 0 means no limit.
    /// </summary>
    public const int MATCHING_CONTINUE_LIMIT_EXTERMINATE = 1;   //殲滅発生時不可

    /// <summary>
    /// The AUTO and PREMIUM pairs use 0 for false and 1 for true, so they convert to a bool as
    /// value != 0.
    /// </summary>
    public const int MATCHING_AUTO_DISABLE = 0;                 //自動マッチング：false
    public const int MATCHING_AUTO_ENABLE = 1;                  //自動マッチング：true

    public const int MATCHING_PREMIUM_DISABLE = 0;              //最優先：false
    public const int MATCHING_PREMIUM_ENABLE = 1;               //最優先：true

    /// <summary>
    /// Search check 0 means unchecked and 1 checked, following the same 0/1 boolean pattern as the
    /// flags above.
    /// </summary>
    public const int MATCHING_SEARCH_UNCHECK = 0;               // 未チェック
    public const int MATCHING_SEARCH_CHECK = 1;                 // チェック
#endregion

#region ギルド対決
    //ステータス
    public const int GVG_STATUS_NONE        = 0; //非開催中
    /// <summary>
    /// GVG statuses 0 to 3 have the same meanings as CONTEST_STATUS 0 to 3: none, preliminary, main
    /// and judging.
    /// </summary>
    public const int GVG_STATUS_PREPARE     = 1; //事前枠
    public const int GVG_STATUS_OPEN        = 2; //本戦枠
    public const int GVG_STATUS_JUDGE       = 3; //集計中

    //陣形
    public const int GVG_FORMATION_NONE = -1;
    public const int GVG_FORMATION_SOLDIER  = 0; //足軽
    public const int GVG_FORMATION_GUARD    = 1; //武者
    public const int GVG_FORMATION_GENERAL  = 2; //大将

    //クエスト種類
    public const int GVG_QUEST_BEGINNER = 0; //陣取り
    /// <summary>
    /// Quest kinds start at 0, so an unset GVG quest kind reads as GVG_QUEST_BEGINNER.
    /// </summary>
    public const int GVG_QUEST_GUARD = 1;    //守陣戦
    public const int GVG_QUEST_BONUS = 2;    //ボスバトル

    //ログカテゴリ
    public const int GVG_LOG_CATEGORY_NONE   = 0; // なし
    /// <summary>
    /// Log category 0 means none; 1 to 3 are attack, defence and system entries.
    /// </summary>
    public const int GVG_LOG_CATEGORY_ATTACK = 1; // 攻撃時アイコン
    public const int GVG_LOG_CATEGORY_DEFENCE = 2; // 防衛成功と失敗
    public const int GVG_LOG_CATEGORY_SYSTEM = 3; // 外野

    //ギルド対決状態
    public const int    GVG_GUILD_SIDE_NONE     = 0;         // なし
    /// <summary>
    /// Side 0 means none; 1 is our guild and 2 the rival.
    /// </summary>
    public const int    GVG_GUILD_SIDE_OUR      = 1;         // 自分
    public const int    GVG_GUILD_SIDE_RIVAL    = 2;         // 相手

    //昇格・降格:id増やす場合→guild_home_gvg_res.json
    public const int GVG_PROMOTION_NONE = 0; //なし 
    /// <summary>
    /// Promotion 0 means no change; 1 is up and 2 is down.
    /// </summary>
    public const int GVG_PROMOTION_UP = 1;   //昇格
    public const int GVG_PROMOTION_DOWN = 2; //降格
#endregion

#region プレミアムパック
    /// <summary>
    /// Pack status rises from 0 (none) to 1 (silver) to 2 (gold).
    /// </summary>
    public const int    PREMIUM_PACK_STATUS_NONE        = 0;     // なし
    public const int    PREMIUM_PACK_STATUS_SILVER      = 1;     // シルバー
    public const int    PREMIUM_PACK_STATUS_GOLD        = 2;     // ゴールド
#endregion

#region PVP
  //ランキング回数種類
  public const int    PVP_RANKING_ROWND_NOW           = 0;    // 現在
  /// <summary>
  /// Round 0 is current and 1 previous, the same numbering as EVENT_QUEST_RANKING_ROWND.
  /// </summary>
  public const int    PVP_RANKING_ROWND_LAST          = 1;    // 前回

  //ランキング表示範囲種類
  public const int    PVP_RANKING_RANGE_ALL           = 0;    // 全体
  /// <summary>
  /// Ranges 0 to 2 match EVENT_QUEST_RANKING_RANGE 0 to 2. The value 3 is rival here but time in
  /// the event quest set.
  /// </summary>
  public const int    PVP_RANKING_RANGE_FRIEND        = 1;    // フレンド
  public const int    PVP_RANKING_RANGE_GUILD         = 2;    // ギルド
  public const int    PVP_RANKING_RANGE_RIVAL         = 3;    // ライバル
#endregion

#region コンテストクエスト
  //コンテスト状態
  public const int    CONTEST_STATUS_NONE             = 0;            // なし
  /// <summary>
  /// Contest statuses 0 to 3 match GVG_STATUS 0 to 3 in meaning.
  /// </summary>
  public const int    CONTEST_STATUS_PREPARE          = 1;            // 事前枠
  public const int    CONTEST_STATUS_OPEN             = 2;            // 本戦枠
  public const int    CONTEST_STATUS_JUDGE            = 3;            // 集計枠
#endregion

#region 探索
    // 探索結果種別
    public const int EXPLORE_RESULT_NONE = 0;         // なし
    /// <summary>
    /// Among the nonzero results, a lower value means a greater success: ULTRA_SUCCESS is 1,
    /// BIG_SUCCESS 2 and SUCCESS 3.
    /// </summary>
    public const int EXPLORE_RESULT_ULTRA_SUCCESS = 1;// 成功第的
    public const int EXPLORE_RESULT_BIG_SUCCESS = 2;  // 成功：やった
    public const int EXPLORE_RESULT_SUCCESS = 3;      // 成功：やった

    // アイコン表示状態
    public const int EXPLORE_ICON_NONE = 0;             // なし
    /// <summary>
    /// Icon 0 shows nothing; 1 is exploring and 2 finished.
    /// </summary>
    public const int EXPLORE_ICON_EXPLORING = 1;        // 探索中
    public const int EXPLORE_ICON_EXPLORE_FIN = 2;      // 探索終了
    #endregion

#region 武具カテゴリボーナス
    /// <summary>
    /// Bonus categories run without gaps from 0 (none) to 8 (item).
    /// </summary>
    public const int GEAR_CATEGORY_BONUS_NONE = 0;          //なし
    public const int GEAR_CATEGORY_BONUS_GOLD = 1;          //金
    public const int GEAR_CATEGORY_BONUS_GEAR = 2;          //武具
    public const int GEAR_CATEGORY_BONUS_SOUL = 3;          //魂
    public const int GEAR_CATEGORY_BONUS_ORB_RECEIPE = 4;   //レシピ
    public const int GEAR_CATEGORY_BONUS_MONSTER_EGG = 5;   //卵
    public const int GEAR_CATEGORY_BONUS_ALCHEMY = 6;       //景品
    public const int GEAR_CATEGORY_BONUS_KEY = 7;           //鍵：えと鍵？
    public const int GEAR_CATEGORY_BONUS_ITEM = 8;          //アイテム・進化素材
#endregion

#region クエストクリア報酬
    // 報酬効果タイプ
    public const int    REWARD_EFFECT_NONE              = 0;     // なし
    /// <summary>
    /// Reward effect 0 means none; 1 to 3 are item, gear and premium service.
    /// </summary>
    public const int    REWARD_EFFECT_ITEM              = 1;     // アイテム
    public const int    REWARD_EFFECT_GEAR              = 2;     // 武具
    public const int    REWARD_EFFECT_PREMIUM           = 3;     // プレミアムサービス

#endregion

#region モンコレ
    // 効果
    public const int    MONCORE_EFFECT_NONE                   = 0;    // なし
    /// <summary>
    /// Effect 0 means none; 1 to 4 are the effect kinds.
    /// </summary>
    public const int    MONCORE_EFFECT_ABILITY                = 1;    // 激変ステータスアップ：アビリティ効果
    public const int    MONCORE_EFFECT_GEAR_POTENTIAL          = 2;    // 武具ポテンシャル効果
    public const int    MONCORE_EFFECT_MONSTERBURST          = 3;    // モンスターバースト
    public const int    MONCORE_EFFECT_BUFFSTATUS          = 4;    // バフ系アビリティ

    // ステータスアップ種別
    public const int    MONCORE_EFFECT_STATUS_UP_NONE             = 0;         // なし
    /// <summary>
    /// Status up 3 to 7 run fire, water, wood, dark, light, unlike ATTRIBUTE_, where light (4)
    /// comes before dark (5). Values 8 to 12 repeat that order for defense, so each defense is its
    /// attack plus 5; for example, FIRE_ATTACK 3 gives FIRE_DEFENSE 8.
    /// </summary>
    public const int    MONCORE_EFFECT_STATUS_UP_ATTACK           = 1;         // 攻撃力
    public const int    MONCORE_EFFECT_STATUS_UP_HP               = 2;         // 体力
    public const int    MONCORE_EFFECT_STATUS_UP_FIRE_ATTACK      = 3;         // 火属性攻撃力
    public const int    MONCORE_EFFECT_STATUS_UP_WATER_ATTACK     = 4;         // 水属性攻撃力
    public const int    MONCORE_EFFECT_STATUS_UP_WOOD_ATTACK      = 5;         // 木属性攻撃力
    public const int    MONCORE_EFFECT_STATUS_UP_DARK_ATTACK      = 6;         // 闇属性攻撃力
    public const int    MONCORE_EFFECT_STATUS_UP_LIGHT_ATTACK     = 7;         // 光属性攻撃力
    public const int    MONCORE_EFFECT_STATUS_UP_FIRE_DEFENSE     = 8;         // 火属性防御力
    public const int    MONCORE_EFFECT_STATUS_UP_WATER_DEFENSE    = 9;         // 水属性防御力
    public const int    MONCORE_EFFECT_STATUS_UP_WOOD_DEFENSE     = 10;        // 木属性防御力
    public const int    MONCORE_EFFECT_STATUS_UP_DARK_DEFENSE     = 11;        // 闇属性防御力
    public const int    MONCORE_EFFECT_STATUS_UP_LIGHT_DEFENSE    = 12;        // 光属性防御力

    //ステップアップ時のレベル上限
    public const int MONCORE_MAX_LEVEL_EVO0 = 15;
    public const int MONCORE_MAX_LEVEL_EVO1 = 17;
    public const int MONCORE_MAX_LEVEL_EVO2 = 19;
    public const int MONCORE_MAX_LEVEL_EVO3 = 21;
    public const int MONCORE_MAX_LEVEL_EVO4 = 25;
#endregion

#region 経験値上限率
    // 効果タイプ
    public const int EXP_TYPE_A = 0;
    /// <summary>
    /// EXP_TYPE_A starts at 0, so an unset type reads as A. EXP_TYPE_MAX (4) counts A to D and can
    /// size a per-type array.
    /// </summary>
    public const int EXP_TYPE_B = 1;
    public const int EXP_TYPE_C = 2;
    public const int EXP_TYPE_D = 3;
    public const int EXP_TYPE_MAX = 4;
#endregion

#region コレクション種別

    /// <summary>
    /// Card types start at 0 with gear; CARD_TYPE_MAX (4) counts the four types and can size a
    /// per-type array.
    /// </summary>
    public const int CARD_TYPE_GEAR = 0;        //武具
    public const int CARD_TYPE_CHARACTER_GROWTH = 1;    //キャラ育成
    public const int CARD_TYPE_WEAPON_GROWTH = 2;    //武器育成
    public const int CARD_TYPE_WEAPON_EVOLVE = 3;    //武器機能
    public const int CARD_TYPE_MAX = 4;
#endregion

#region ガチャ表示状態一覧
    /// <summary>
    /// Only 1 and 4 allow drawing. 0 hides the gacha, and 2 and 3 show it but block drawing for the
    /// reasons given.
    /// </summary>
    public const int    GACHA_DISP_GET_STATUS_DISP_NG_GET_NG            = 0;     // 表示NG
    public const int    GACHA_DISP_GET_STATUS_DISP_OK_GET_OK            = 1;     // 表示OK 引ける
    public const int    GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_LEVEL      = 2;     // 表示OK 引けない レベル不可
    public const int    GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_DUNGEON    = 3;     // 表示OK 引けない 聖域未遊
    public const int    GACHA_DISP_GET_STATUS_DISP_OK_GET_OK_TICKET_ONLY  = 4;   // チケットしか対象外（初回タブ送り用）
#endregion

#region ガシャ　武器ディスカウント種類
    /// <summary>
    /// Discount 0 means none; 1 and 2 are the first-time and daily half-price tickets.
    /// </summary>
    public const int GACHA_DISCOUNT_TYPE_NONE       = 0;        // なし
    public const int GACHA_DISCOUNT_TYPE_FIRSTTIME  = 1;        // 初回引き毎半額チケット
    public const int GACHA_DISCOUNT_TYPE_DAILY      = 2;        // 毎日１枚引き毎半額チケット
#endregion

#region 武具状態
    /// <summary>
    /// Card status 0 is normal, so an unset card reads as normal rather than locked, used or sold.
    /// </summary>
    public const int CARD_STATUS_NORMAL = 0;
    public const int CARD_STATUS_LOCK   = 1;
    public const int CARD_STATUS_USED   = 2;
    public const int CARD_STATUS_SOLD   = 3;
#endregion

#region 武具収納限界数
    /// <summary>
    /// This total storage cap of 500 is separate from CARD_EXTEND_MAX (400).
    /// </summary>
    public const int CARD_MAX_LIMIT = 500;
#endregion

#region 配布LIST受け取り限界数
    /// <summary>
    /// This receive limit of 10 is separate from PRESENT_BOX_MAX_SIZE (200).
    /// </summary>
    public const int PRESENT_RECV_LIMIT = 10;
#endregion

#region オーブ所持限界数
    /// <summary>
    /// The 999 cap equals ORB_RECIPE_MAX_LIMIT, but the two are independent literals.
    /// </summary>
    public const int ORB_MAX_LIMIT = 999;        // オーブ最大所持数（スロットではなく所持総数）
#endregion

#region オーブレシピ所持限界数
    public const int ORB_RECIPE_MAX_LIMIT = 999;        // オーブレシピ最大所持数
#endregion

#region フレンド再取得期間
    /// <summary>
    /// 3600 seconds is one hour.
    /// </summary>
    public const int    FRIEND_RECYCLE_TIME =    3600   ;       // フレンド再取得期間。単位：秒
    /// <summary>
    /// 60 * 60 * 24 = 86400, which the comment equates to 24 hours, so this value is in seconds
    /// like FRIEND_RECYCLE_TIME.
    /// </summary>
    public const int FRIEND_HELPER_LAST_TIME = 60 * 60 * 24;   //フレンドヘルパーの有効期間時間:24時間固定
    /// <summary>
    /// 43200 is half of FRIEND_HELPER_LAST_TIME (86400); no unit is given for it here.
    /// </summary>
    public const int HELPER_RECYCLE = 43200;                    //ヘルパー再取得間隔
#endregion

#region パーティNo
// 1/2/3/4
public const int PARTY_NO_1  = 0;
/// <summary>
/// Party numbers are zero-based, with PARTY_NO_1 at 0, so party n has index n - 1. PARTY_NO_MAX (5)
/// is the count and the size of a per-party array.
/// </summary>
public const int PARTY_NO_2    = 1;
public const int PARTY_NO_3    = 2;
public const int PARTY_NO_4    = 3;
public const int PARTY_NO_5    = 4;
public const int PARTY_NO_MAX    = 5;
#endregion
#region ドラマタイミング
/// <summary>
/// Drama timing 0 is before battle and 1 after; DRAMA_TIMING_MAX (2) counts both.
/// </summary>
public const    int DRAMA_TIMING_BEFORE_BATTLE = 0;   // 戦闘前
public const    int DRAMA_TIMING_AFTER_BATTLE = 1;   // 戦闘後
public const    int    DRAMA_TIMING_MAX    =    2;
#endregion
#region 消費種別
/// <summary>
/// Consume type 0 is CP and 1 item; CONSUME_TYPE_MAX (2) counts both, so an unset type reads as CP.
/// </summary>
public const    int    CONSUME_TYPE_CP    =    0;
public const    int     CONSUME_TYPE_ITEM  = 1;
public const    int    CONSUME_TYPE_MAX    =    2;
#endregion
#region リング種別
    // リング種別
    public    const    int    RING_GROUP_NONE    =    0;
    /// <summary>
    /// Ring group 0 means none; 1 is item and 2 character.
    /// </summary>
    public    const    int    RING_GROUP_ITEM    =    1;
    public    const    int    RING_GROUP_CHARA    =    2;
#endregion

#region Grp情報

    // Grp情報
    public const int ASSET_TYPE_NONE = 0;
    /// <summary>
    /// Asset types run without gaps from 0 (none) to 8 (gold).
    /// </summary>
    public const int ASSET_TYPE_CHARA = 1;
    public const int ASSET_TYPE_CHARA_REINFORCE = 2;
    public const int ASSET_TYPE_WEAPON_REINFORCE = 3;
    public const int ASSET_TYPE_WEAPON_EVOLVE = 4;
    public const int ASSET_TYPE_ITEM = 5;
    public const int ASSET_TYPE_STONE = 6;
    public const int ASSET_TYPE_EVENT_POINT = 7;
    public const int ASSET_TYPE_GOLD = 8;
#endregion

#region オーブステータス種別

    /// <summary>
    /// Orb state 0 means neither equipped nor deleted.
    /// </summary>
    public const int ORB_STATE_NONE = 0;
    public const int ORB_STATE_SET = 1;     //装備中
    public const int ORB_STATE_DELETED = 2; //破棄
#endregion
#region Cp回復対象日告知時間情報

    /// <summary>
    /// Qualify state 0 means none; 1 records confirmation and 2 that the age condition was met.
    /// </summary>
    public const int CPBUY_QUALIFY_STATE_NONE = 0;
    public const int CPBUY_QUALIFY_STATE_CONFIRMED = 1; //確認した
    public const int CPBUY_QUALIFY_STATE_AGE_QUALIFIED = 2;//年齢制限下限を満たした
#endregion

#region CP購入失敗No

    /// <summary>
    /// Destination 0 means none; 1 and 2 say where the bought CP was stored.
    /// </summary>
    public const int CP_DESTINATION_NONE = 0;
    public const int CP_DESTINATION_USER_RESOURCE = 1;  //ユーザーリソースに格納した
    public const int CP_DESTINATION_PRESENTBOX = 2;     //プレゼントボックスに格納した

    /// <summary>
    /// Failure codes come in groups, 11 to 13, 101, and 201 to 203, none of which overlaps
    /// CP_DESTINATION 0 to 2. Codes 101 and 201 to 203 are the ones the comments tie to the console
    /// store.
    /// </summary>
    public const int CPBUY_FAILURE_NO_PRODUCT_ID = 11; //商品IDがない
    public const int CPBUY_FAILURE_TRANSACTIONID_MISMATCH = 12; //課金のトランザクションIDが一致しない
    public const int CPBUY_FAILURE_REQUEST_NOT_REGISTERED = 13; //課金リクエスト登録できていない
    public const int CPBUY_FAILURE_STATUS_CODE = 101;           //SONY-ストア処理中にステータスが取れない
    public const int CPBUY_FAILURE_VERIFICATION = 201;          //SONY-ライセンス取得が失敗した
    public const int CPBUY_FAILURE_NOT_PURCHASE = 202;          //SONY-購入が失敗
    public const int CPBUY_FAILURE_ORDER_ALREADY_PROCESSED = 203;//SONY-バックオーダがない
#endregion

#region CP回復数情報
    /// <summary>
    /// Recovery uses 1 per CP, so the amount recovered equals the CP count.
    /// </summary>
    public const int RECOVER_CP_NUM = 1;//１ＣＰにつき１あたり
#endregion

#region ATOMキャンペーン情報
    // 0=直列型
    // 1=単独型
    // 2=AMoAD事前登録
    // 3=AMoAD事前登録拡張
    // 4=招待コード
    // 5=被招待コード
    // 6=AMoAD事前登録(ガチャ回し)
    // 7=直列型＋単独型
    public const int ATOM_CAMPAIGN_NORMAL_SERIAL            = 0;
    /// <summary>
    /// Campaign codes 0 to 7 are plain values, not bit flags: 7, the combined serial-and-single
    /// type, is its own code, not 0 | 1.
    /// </summary>
    public const int ATOM_CAMPAIGN_NORMAL_SINGLE            = 1;
    public const int ATOM_CAMPAIGN_PRE_REGISTRATION         = 2;
    public const int ATOM_CAMPAIGN_PRE_REGISTRATION_EXT     = 3;
    public const int ATOM_CAMPAIGN_INVITE                   = 4;
    public const int ATOM_CAMPAIGN_INVITED                  = 5;
    public const int ATOM_CAMPAIGN_PRE_REGISTRATION_GACHA   = 6;
    public const int ATOM_CAMPAIGN_NORMAL_SERIAL_AND_SINGLE = 7;
#endregion

#region サーバ環境情報

    // 種別
    public const int ATOM_SERVER_ENV_TYPE_BOTH = 0;
    /// <summary>
    /// Environment 0 covers both environments, so an unset value applies to sandbox and service
    /// alike.
    /// </summary>
    public const int ATOM_SERVER_ENV_TYPE_SANDBOX = 1;
    public const int ATOM_SERVER_ENV_TYPE_SERVICE = 2;
#endregion
    
#region アセットバンドル一時プッシュアウト情報

    /// <summary>
    /// Pushout mode 0 means none; 1 is temporary and 2 final.
    /// </summary>
    public const int ASSET_BUNDLE_PUSHOUT_MODE_NONE = 0;
    public const int ASSET_BUNDLE_PUSHOUT_MODE_TEMPORARY = 1;
    public const int ASSET_BUNDLE_PUSHOUT_MODE_FINAL = 2;
#endregion
#region クエスト部屋情報

    /// <summary>
    /// Qualification 0 skips the check, and 1 to 5 choose which quantity is compared.
    /// </summary>
    public const int QUEST_ROOM_QUALIFICATION_NONE = 0;//no checking
    public const int QUEST_ROOM_QUALIFICATION_PLAYER_LEVEL = 1;//winner is the highest2nd level
    public const int QUEST_ROOM_QUALIFICATION_TOTAL_POWER = 2;//winner is the highest2nd total power
    public const int QUEST_ROOM_QUALIFICATION_WEAPON_KIND = 3;//winner is the highest2nd WEAPON num
    public const int QUEST_ROOM_QUALIFICATION_CLASS_AND_FAMILY = 4;//winner is the highest2nd clsss and family num
    public const int QUEST_ROOM_QUALIFICATION_RARITY = 5;//winner is the highest2nd rarity num
    
    /// <summary>
    /// Test result 0 means not checked; 1 passes and 2 declines.
    /// </summary>
    public const int QUEST_ROOM_TEST_QUALIFICATION_NONE = 0;//no checking
    public const int QUEST_ROOM_TEST_QUALIFICATION_PASS = 1;//パス
    public const int QUEST_ROOM_TEST_QUALIFICATION_DECLINE = 2;//拒否
#endregion

#region 時間ボーナス攻略開始処理
    /// <summary>
    /// Among the nonzero colors, a lower value is a better medal: gold is 1, silver 2 and bronze 3.
    /// </summary>
    public const int TIME_BONUS_COLOR_NONE = 0;
    public const int TIME_BONUS_COLOR_GOLD = 1;
    public const int TIME_BONUS_COLOR_SILVER = 2;
    public const int TIME_BONUS_COLOR_BRONZE = 3;
#endregion

#region アイテムトレード特殊条件区分
    /// <summary>
    /// These special divisions are spaced 1000 apart: 1000, 2000 and 3000.
    /// </summary>
    public const int ItemTradeSpecialDiv_MONSTER_GENUS = 1000;
    public const int ItemTradeSpecialDiv_ATTRIBUTE = 2000;
    public const int ItemTradeSpecialDiv_GEAR_INITIAL = 3000;
#endregion

#region ショート合成処理タイプ
    /// <summary>
    /// Merge type 0 is normal; 1 uses an item other than CP and 2 uses CP.
    /// </summary>
    public const int SHORT_MERGE_TYPE_NORMAL = 0;//通常
    public const int SHORT_MERGE_TYPE_ITEM = 1;//CP以外のアイテム
    public const int SHORT_MERGE_TYPE_CP = 2;//CP
#endregion

#region プレミアムサービスカテゴリ
    /// <summary>
    /// Category 0 means none; 2 to 4 are the live categories.
    /// </summary>
    public const int PREMIUM_SERVICE_CATEGORY_NONE = 0;//なし
    public const int PREMIUM_SERVICE_CATEGORY__TMP1 = 1;//未使用
    public const int PREMIUM_SERVICE_CATEGORY_DAILY_BONUS = 2;//毎日チャレンジ
    public const int PREMIUM_SERVICE_CATEGORY_ON_PURCHASE_PRESENT = 3;//入手プレゼント
    public const int PREMIUM_SERVICE_CATEGORY_SERVICE = 4;//効果
    public const int PREMIUM_SERVICE_CATEGORY__TMP2 = 5;//未使用
    public const int PREMIUM_SERVICE_CATEGORY__TMP3 = 6;//未使用
#endregion

#region プレミアムサービス種類
    /// <summary>
    /// Kind 0 means none; 1 to 6 are the service effects.
    /// </summary>
    public const int PREMIUM_SEVICE_KIND_NONE = 0;                           //なし
    public const int PREMIUM_SEVICE_KIND_INCREASE_GOLD = 1;                  //獲得gold増量
    public const int PREMIUM_SEVICE_KIND_INCREASE_MEDAL = 2;                //獲得メダル増量
    public const int PREMIUM_SEVICE_KIND_FREE_ORB_DETACH = 3;                //オーブ装着解除無料
    public const int PREMIUM_SEVICE_KIND_UNLIMITED_ITEM_TRADE = 4;          //交換台無制限
    public const int PREMIUM_SEVICE_KIND_INCREASE_EXP = 5;                  //獲得exp増量
    public const int PREMIUM_SEVICE_KIND_STAMINA_RECOVER_UP = 6;            //CP回復強化
    public const int PREMIUM_SEVICE_KIND__TMP1 = 7;                          //未使用
#endregion

#region プレミアムパック

    /// <summary>
    /// Scenario status 0 means none; 1 warns and 2 marks expiry.
    /// </summary>
    public const int    PREMIUMPACK_SENARIO_STATUS_NONE                     = 0;
    public const int    PREMIUMPACK_SENARIO_STATUS_WARNNING                  = 1;
    public const int    PREMIUMPACK_SENARIO_STATUS_EXPIRE                      = 2;
#endregion


#region クライアントログ共通ヘッダ情報
    /// <summary>
    /// Log kind 0 means none; only 1 is defined.
    /// </summary>
    public const int CLIENT_LOG_KIND_NONE = 0;// なし
    public const int CLIENT_LOG_KIND_CONTINUE_ERROR = 1;// 途中抜け情報格納ログ
#endregion

#region フレンドブラックリスト
    /// <summary>
    /// A blacklist holds at most 99 entries.
    /// </summary>
    public const int BLACKLIST_MAX                      = 99 ;        //最大登録数
#endregion
    
#region ギルド対決得点種別
    /// <summary>
    /// Each GVG_SCORE_ELEMENT_TYPE_TYPEn equals n, for n from 1 to 50, so TYPE37 is 37; 0 means
    /// none.
    /// </summary>
    public    const int    GVG_SCORE_ELEMENT_TYPE_NONE    = 0    ;
    public    const int    GVG_SCORE_ELEMENT_TYPE_TYPE1    = 1    ;
    public    const int    GVG_SCORE_ELEMENT_TYPE_TYPE2    = 2    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE3    =    3    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE4    =    4    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE5    =    5    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE6    =    6    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE7    =    7    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE8    =    8    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE9    =    9    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE10    =    10    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE11    =    11    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE12    =    12    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE13    =    13    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE14    =    14    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE15    =    15    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE16    =    16    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE17    =    17    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE18    =    18    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE19    =    19    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE20    =    20    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE21    =    21    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE22    =    22    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE23    =    23    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE24    =    24    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE25    =    25    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE26    =    26    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE27    =    27    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE28    =    28    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE29    =    29    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE30    =    30    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE31    =    31    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE32    =    32    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE33    =    33    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE34    =    34    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE35    =    35    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE36    =    36    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE37    =    37    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE38    =    38    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE39    =    39    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE40    =    40    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE41    =    41    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE42    =    42    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE43    =    43    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE44    =    44    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE45    =    45    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE46    =    46    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE47    =    47    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE48    =    48    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE49    =    49    ;
    public    const    int        GVG_SCORE_ELEMENT_TYPE_TYPE50    =    50    ;
#endregion

#region ギルド対決を得点計算種別
    /// <summary>
    /// GVG_SCORE_ELEMENT_CALC_TYPE_MAX (3) is a real calculation type, taking the maximum value,
    /// not a count of types.
    /// </summary>
    public const int GVG_SCORE_ELEMENT_CALC_TYPE_NONE = 0;//なし
    public const int GVG_SCORE_ELEMENT_CALC_TYPE_ALL = 1;//全員の平均
    public const int GVG_SCORE_ELEMENT_CALC_TYPE_PLAYER1 = 2;//プレイヤー人数
    public const int GVG_SCORE_ELEMENT_CALC_TYPE_MAX =3;//最大値
#endregion

#region ギルド対決補正対象種別
    /// <summary>
    /// Buff target 0 means none; 1 is hunter and 2 monster.
    /// </summary>
    public const int GVG_BUF_TARGET_NONE =    0;    // なし
    public const int GVG_BUF_TARGET_HUNTER = 1;    // ハンター
    public const int GVG_BUF_TARGET_MONSTER = 2;    // モンスター
#endregion

#region ギルド対決の補正種類
    /// <summary>
    /// Buff type 0 means none; 1 to 4 are the buff types.
    /// </summary>
    public const int GVG_BUF_TYPE_NONE = 0;//なし
    public const int GVG_BUF_TYPE_RARITY = 1;//レアリティ
    public const int GVG_BUF_TYPE_RUI = 2;//類
    public const int GVG_BUF_TYPE_KA = 3;//科
    public const int GVG_BUF_TYPE_ZOKUSEI = 4;//モンスター属性名
#endregion

#region ギルド対決補正効果種類
    /// <summary>
    /// Effect 0 means none; 1 and 2 are HP and critical.
    /// </summary>
    public const int GVG_BUF_EFFECT_TYPE_NONE= 0;//なし
    public const int GVG_BUF_EFFECT_TYPE_HP= 1; //HP：HP
    public const int GVG_BUF_EFFECT_TYPE_CRITICAL= 2;//会心率：会心

    /// <summary>
    /// Attack 3 to 7 use the same fire, water, wood, dark, light order as MONCORE_EFFECT_STATUS_UP,
    /// with dark before light, unlike the ATTRIBUTE_ order.
    /// </summary>
    public const int GVG_BUF_EFFECT_TYPE_ATTACK_FIRE = 3;//攻撃力：火攻撃
    public const int GVG_BUF_EFFECT_TYPE_ATTACK_WATER = 4;//攻撃力：水
    public const int GVG_BUF_EFFECT_TYPE_ATTACK_WOOD = 5;//攻撃力：木
    public const int GVG_BUF_EFFECT_TYPE_ATTACK_DARK = 6;//攻撃力：闇
    public const int GVG_BUF_EFFECT_TYPE_ATTACK_LIGHT = 7;//攻撃力：光

    /// <summary>
    /// Each defence effect is its attack effect plus 5; for example, ATTACK_FIRE 3 gives
    /// DEFENCE_FIRE 8.
    /// </summary>
    public const int GVG_BUF_EFFECT_TYPE_DEFENCE_FIRE =8;    // 防御力：火属性
    public const int GVG_BUF_EFFECT_TYPE_DEFENCE_WATER =9;    // 防御力：水属性
    public const int GVG_BUF_EFFECT_TYPE_DEFENCE_WOOD =10;    // 防御力：木属性
    public const int GVG_BUF_EFFECT_TYPE_DEFENCE_DARK =11;    // 防御力：闇属性
    public const int GVG_BUF_EFFECT_TYPE_DEFENCE_LIGHT =12;    // 防御力：光属性
    /// <summary>
    /// ATTACK (13) and DEFENCE (14) are the attribute-free versions, placed after the ten attribute
    /// effects.
    /// </summary>
    public const int GVG_BUF_EFFECT_TYPE_ATTACK    = 13;    // 攻撃力
    public const int GVG_BUF_EFFECT_TYPE_DEFENCE    = 14;    // 防御力
#endregion

#region ギルド対決補正計算種別
    /// <summary>
    /// Calculation 0 means none; 1 adds a fixed amount and 2 applies a rate.
    /// </summary>
    public    const int    GVG_BUF_CALC_TYPE_NONE = 0;    // なし
    public    const int    GVG_BUF_CALC_TYPE_FIX = 1;    // 数値
    public    const int    GVG_BUF_CALC_TYPE_RATE = 2;    // 割合
#endregion

#region 武具配合
    /// <summary>
    /// Breed names allow 12, the same limit as DECK_NAME_LENGTH_MAX.
    /// </summary>
    public const int BREED_NAME_LENGTH = 12;
#endregion

#region 拡張効果
    //拡張効果種別
    public const int AFFECT_EX_TYPE_NONOE = 0;//なし
    /// <summary>
    /// Extension effect 0 means none; 1 to 3 are the weapon-specific effects.
    /// </summary>
    public const int AFFECT_EX_TYPE_SWORD_AFFECT = 1;//大剣
    public const int AFFECT_EX_TYPE_POTION_AFFECT = 2;//ライトボウガン
    public const int AFFECT_EX_TYPE_CANNON_AFFECT = 3;//ガンランス
#endregion

#region 褒章演出関連
    /// <summary>
    /// Visual effect 0 means none; only 1 is defined.
    /// </summary>
    public const int    REWARD_VISUAL_EFFECT_NONE                            = 0;        // なし
    public const int    REWARD_VISUAL_EFFECT_LOGIN_BONUS_PICKUP              = 1;        // ログインボーナス講座フラグに含まれる、ランダム褒章ピックアップ
#endregion

#region 栄冠勲章用定義
/*
 * 勲章演出関連
 */
// 栄冠勲章メダル演出関連で使用するファイル名
    public const int  DEGREE_FILE_NAME  = 18000000;  
#endregion


#region プレミアムパックファイル名
    public const int PREMIUM_BEGINNER_PACK_ID  = 940;
#endregion

#region  厳選ガチャ演出関連

    // カプセル色
    public const int GACHA_SET_CAPSULE_COLOR_NORMAL = 0;
    /// <summary>
    /// Capsule color 0 is normal, so an unset color reads as normal.
    /// </summary>
    public const int GACHA_SET_CAPSULE_COLOR_RAINBOW = 1;
    public const int GACHA_SET_CAPSULE_COLOR_CRYSTAL = 2;

    // ガシャの武具カテゴリ
    public const int GEAR_CATEGORY_NORMAL       = 0;
    /// <summary>
    /// Gear categories start at 0 with normal and run without gaps to 5.
    /// </summary>
    public const int GEAR_CATEGORY_LEGEND       = 1;
    public const int GEAR_CATEGORY_EIGHT_HERO   = 2;
    public const int GEAR_CATEGORY_SUPER_LEGEND = 3;
    public const int GEAR_CATEGORY_GENESIS      = 4;
    public const int GEAR_CATEGORY_RELICS       = 5;

    // 演出確率
    public const    int GACHA_EFFECT_RATE_NONE  =   0   ; // なし
    /// <summary>
    /// Effect rates run from 0 (none) to 7 in the order listed, S, M, L, LH, LL, LLH, LLL, so a
    /// numeric comparison follows that order.
    /// </summary>
    public const    int GACHA_EFFECT_RATE_S     =   1   ; // 当確率S
    public const    int GACHA_EFFECT_RATE_M     =   2   ; // 当確率M
    public const    int GACHA_EFFECT_RATE_L     =   3   ; // 当確率L
    public const    int GACHA_EFFECT_RATE_LH    =   4   ; // 当確率LH
    public const    int GACHA_EFFECT_RATE_LL    =   5   ; // 当確率LL
    public const    int GACHA_EFFECT_RATE_LLH   =   6   ; // 当確率LLH
    public const    int GACHA_EFFECT_RATE_LLL   =   7   ; // 当確率LLL
#endregion

#region バトル関連
    // ゲージ関連
    public const int HP_BAR_MAX_VALUE = 1000000000;               // hpゲージの最大値はこの値
#endregion

#region マルチ部屋情報
    /// <summary>
    /// Room status -1 marks a room being prepared, kept below 0 so that a default int of 0 reads as
    /// not multiplayer; 1 is a created room.
    /// </summary>
    public const int    MULTI_ROOM_STATUS_IN_PREPARATION               = -1;         // 作成準備中
    public const int    MULTI_ROOM_STATUS_NOT_MULTI                    = 0;         // マルチでない
    public const int    MULTI_ROOM_STATUS_VALID                     = 1;         // 作成済み

    /// <summary>
    /// These two values are plain literals, not derived from MONCORE_MAX_LEVEL_ or any other
    /// constant in this class.
    /// </summary>
    public const int MONCORE_LV_UP_REQUIRED_EXPERIENCE  = 250000;
    public const int MONCORE_LV_SUM_MIN                 = 4;
#endregion

#region 覇王リリック
    //覇王のソウルレベルを5にすると武具バーストオーブになる
    public const int DEGRADE_RELICS_MONSTER_ID1 = 1697090400;
    public const int DEGRADE_RELICS_MONSTER_ID2 = 1313210400;
    public const int DEGRADE_RELICS_MAX_LEVEL  = 30;
#endregion

#region モンコレ合算式
    //モンコレ合算式パーセンテージ
    public const int MONCORE_TOTAL_POWER_RATE_ATTACK               = 70; //一体分の攻撃力
    /// <summary>
    /// Read as percentages, an attack of 1000 contributes 1000 * 70 / 100 = 700. The four rates,
    /// 70, 20, 24 and 4, are separate weights and sum to 118, not 100.
    /// </summary>
    public const int MONCORE_TOTAL_POWER_RATE_HP               = 20; //一体分のHP
    public const int MONCORE_TOTAL_POWER_RATE_ATTRIBUTE_ATTACK = 24; //一つ属性攻撃力
    public const int MONCORE_TOTAL_POWER_RATE_ATTRIBUTE_DEFENSE = 4; //一つ属性防御力
#endregion


#region 購入契約終了関連情報
    /// <summary>
    /// END_STATE_ALL (3) equals END_STATE_CHARGE_STOP | END_STATE_REFUND (1 | 2), matching its
    /// comment, so the nonzero values can also be read as two bit flags.
    /// </summary>
    public const int END_STATE_NONE      = 0;//なし
    public const int END_STATE_CHARGE_STOP   = 1;//課金停止
    public const int END_STATE_REFUND= 2;    //返金
    public const int END_STATE_ALL   = 3;    //課金停止＋返金
#endregion

#region 返金ステータスコード
    /// <summary>
    /// Refund status 0 means none; 1 is processed, 2 error and 3 processing.
    /// </summary>
    public const int REFUND_STATUS_CODE_NONE  = 0 ; //なし
    public const int REFUND_STATUS_CODE_PROCESSED = 1; //処理済み
    public const int REFUND_STATUS_CODE_ERROR= 2;//エラー
    public const int REFUND_STATUS_CODE_PROCESSING= 3;//処理中
#endregion
}
