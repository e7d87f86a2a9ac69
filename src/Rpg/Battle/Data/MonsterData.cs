/*
 * Holds each monster's battle definition tables, loaded through LocalDatabase, and converts them
 * into the Simulation JSON data types that battle code reads. A lazily created singleton exposes
 * an array of Profile records. GetProfile picks one by monster ID, and GetNewProfile runs the five
 * Convert methods over it, turning enums into ints or bytes and effect names into pack indexes
 * from AffectBaseData. Validate fills a SimJsonBattleMonsterData from that conversion when the
 * data has no option or its monster ID is 0. In editor builds, ImportProfileFromJson reads a
 * sheet-structured JSON export, builds one Profile per sheet, and adds each to the table's profile
 * list or replaces the entry with the same monster ID.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Rpg.Battle.Data
{
  /// <summary>
  /// モンスターデータ.
  /// </summary>
  public class MonsterData : LocalDatabase.Table
  {
    //----------------------------------------------------------------------
    // Usual

    private const int maxHitInfoNum = 10;		//!< 命中情報の数の最大値 
    /// <summary>
    /// Upper bound on the effectNode1, effectNode2, … keys read from a sheet's monsterProfile row
    /// during import; reading stops earlier at the first missing or empty key.
    /// </summary>
    private const int maxEffectNodeNum = 8;		//!< エフェクトノードの最大値 
    /// <summary>
    /// Upper bound on the weakNode1 to weakNode3 keys read during import, with the same early stop
    /// at a missing or empty key.
    /// </summary>
    private const int maxWeakNodeNum = 3;		//!< 弱点ノードの最大値 

    //----------------------------------------------------------------------
    // Inner types.

    // 生体情報テーブル定義.
    [Serializable]
    public class ParamInfo
    {
      /// <summary>
      /// After conversion this becomes the int key that OrderAttackData.GetActionParam searches
      /// for, so two entries with the same type leave only the first reachable.
      /// </summary>
      public ActionType actionType;		//!< ID. 
      public float speed = 1.0f;		//!< アニメーション速度. 
      public ActionFunc actionFunc;		//!< ユニーク行動. 
      public string name;			//!< 行動名. 
      public string effectName;			//!< 攻撃未行動ノード回転エフェクト名.  
      public int loopCount;			//!< ループ回数. 
      public int loopCountC;			//!< loopCountCのループ回数.
      public float timeScale = 1.0f;		//!< timeScale のルー回数.  0 は無チェック
      public float loopTimeScale = 1.0f;		//!< loopTimeScale のルー回数.  0 は無チェック
      public int permission;			//!< 行動権. 
      public int startFrameA;			//!< 襲われ判定開始フレームA. 
      public int endFrameA;			//!< 襲われ判定終了フレームA. 
      public int startFrameB;			//!< 襲われ判定開始フレームB. 
      public int endFrameB;			//!< 襲われ判定終了フレームB. 
      public int startFrameC;			//!< 襲われ判定開始フレームC. 
      public int endFrameC;			//!< 襲われ判定終了フレームC. 
      public int startFrameD;			//!< 襲われ判定開始フレームD. 
      public int endFrameD;			//!< 襲われ判定終了フレームD. 
      /// <summary>
      /// This field and the fields below it are copied one to one by ConvertActionParams.
      /// trapAffect is the exception: it is turned from a name into an affect pack index.
      /// </summary>
      public int weakPoint;			//!< 敵弱点吹っ飛ばしダメージ. 
      public int reactionDamageRate;		//!< 敵反撃ダメージ. 
      public string changeState;				//!< 発動スキルに対する状態変更. 
      public ActionType reaction;		//!< reaction. 
      public string trapAffect;			//!< 対象動作ダメージ. 
      public int affectTarget;			//!< 被害者. 
      public int shrinkRate;			//!< 被ダメージ発生率減少. 
      public ActionType counterAction;	//!< 相手の目の前でやる行動. 
      public int startPos;			//!< 巻き込み開始位置. 
      /// <summary>
      /// ConvertActionParams assigns this array and the other flipPos and flipDamage arrays by
      /// reference, so the converted record and this profile share the same array instances.
      /// </summary>
      public int[] flipPosA;			//!< 反転巻き込み位置Ａ. 
      public int[] flipPosB;			//!< 反転巻き込み位置Ｂ. 
      public int[] flipPosC;			//!< 反転巻き込み位置Ｃ. 
      public int[] flipPosD;			//!< 反転巻き込み位置Ｄ. 
      public int startDamage;			//!< 通常ダメージ. 
      public int[] flipDamageA;			//!< 反転ダメージA. 
      public int[] flipDamageB;			//!< 反転ダメージB. 
      public int[] flipDamageC;			//!< 反転ダメージC. 
      public int[] flipDamageD;			//!< 反転ダメージD. 
      public CondGuard condGuard;			//!< ガード条件. 
      public string thenState;				//!< 次オーダーステート状位置. 
      public ActionType thenAction;		//!< 次行動. 
      public int extraParam1;			//!< 拡張パラメータ１  : FunctionDamage
      public int extraParam2;			//!< 拡張パラメータ２  : FunctionDamage
      public int extraParam3;			//!< 拡張パラメータ３  : FunctionDamage
      public int extraParam4;			//!< 拡張パラメータ４  : FunctionDamage
      public int extraParam5;			//!< 拡張パラメータ５  : FunctionDamage
      /// <summary>
      /// On import this array is built from the frameN keys, then extended from a hitFrame array,
      /// and then filled per hit from the rateN, guardN, shrinkRateN, downRateN, effectN, targetN
      /// and attributeN keys.
      /// </summary>
      public HitInfo[] hitInfos;		//! 命中情報 
    };

    [Serializable]
    public class HitInfo
    {
      /// <summary>
      /// Defaults to -1. During import, the first negative frameN value ends the frame list.
      /// </summary>
      public int frame = -1;			//!< 命中フレーム 
      public int rate;				//!< 与ダメージ割合（％表示） 
      public AllowGuard guard;			//!< このアタックガード可否 
      public int shrinkRate;			//!< ダメージ減衰率（％表示） 
      public int downRate;			//!< 他人との衝突ダメージ（％表示）ダメージで0なら他人とぶつかってもダメージゼロ 
      /// <summary>
      /// Stored as a name. ConvertActionParams replaces it with AffectBaseData.GetAffectPackIndex
      /// of that name.
      /// </summary>
      public string affect;				//!< 特殊攻撃効果 
      public AffectTarget affectTarget;		//!< 特殊攻撃対象者 
      public Attribute attribute;	//!< クリティカル計算用 
    }

    [Serializable]
    public class OrderInfo
    {
      public ActionType actionType;	//!< 発動行動 
      public float interval;		//!< 行動ごとの待ち時間（秒指定） 
      public string restartPoint;			//!< リスタートポイント 
    }

    // 行動順リスト.
    [Serializable]
    public class OrderList
    {
      public string lowLevelId;		//!< ID 
      /// <summary>
      /// Each list's position in Profile.orderTable becomes its orderId when converted, so the
      /// order of this array must stay in step with Condition.lowLevelRefId.
      /// </summary>
      public OrderInfo[] infos;		//!< 順序. 
    };

    [Serializable]
    public class Condition
    {
      /// <summary>
      /// Set during import to the orderTable index of the OrderList whose lowLevelId matches, or 0
      /// when none matches. Conversion passes it on as the judge's orderId.
      /// </summary>
      public int lowLevelRefId;	//!< lowLevelIdの参照ID. 
      /// <summary>
      /// Name of the order table to run. Import matches it against OrderList.lowLevelId and also
      /// uses it as the JSON table name to load.
      /// </summary>
      public string lowLevelId;		        //!< 順序ID. 
      public float passedTime_H;	//!< 最低経過時間. 
      public float passedTime_L;	//!< 最大経過時間. 
      public int remainRate_H;	//!< 残り体力高. 
      public int remainRate_L;	//!< 残り体力低. 
      public ConditionType condition_Ps;	//!< 状態異常麻痺条件 
      public ConditionType condition_Dk;	//!< 状態異常毒条件 
      public ConditionType condition_Ag;	//!< 状態異常下痢条件 
      public ConditionType condition_Iv;	//!< 状態異常憤怒条件 
      public ConditionType condition_St;	//!< 状態異常スタン条件 
      public ConditionType condition_ST;	//!< 状態異常スタンタフパワー条件 
      public ConditionType condition_Sl;	//!< 状態異常睡眠条件 
      public ConditionType condition_Fl;	//!< 状態異常凍結条件 
      public ConditionType condition_Fr;	//!< 状態異常炎上条件 
      public ConditionType condition_Bi;	//!< 状態異常出血条件 
      public ConditionType condition_Sh;	//!< 状態異常疲労条件 
      public ConditionType aura_Ba;	//!< オーラ通常化条件 
      public ConditionType aura_Dm;	//!< オーラ狂走化条件 
      public ConditionType aura_Ht;	//!< オーラ逆鱗化条件 
      public ConditionType aura_Cd;	//!< オーラ冷気化条件 
      public ConditionType aura_Wd;	//!< オーラ茨化条件 
      public ConditionType aura_Lt;	//!< オーラ雷光化条件 
      public ConditionType aura_Hl;	//!< オーラ暴緑化条件 
      public ConditionType aura_Pu;	//!< オーラ浄化化条件 
      public ConditionType aura_Ac;	//!< オーラ毒瘴化条件 
      public ConditionType aura_Ag;	//!< オーラ凶暴化条件 
      public ConditionType aura_Af;	//!< オーラ怒火条件 
      public ConditionType aura_Aw;	//!< オーラ闘志化条件 
      public ConditionType aura_Ao;	//!< オーラ大海化条件 
      public ConditionType aura_Al;	//!< オーラ月光化条件 
      public ConditionType aura_Ad;	//!< オーラ死滅化条件 
      public ConditionType aura_Ar;   //!< オーラ黄金化条件 
      public ConditionType aura_If;	//!< オーラ潜心化条件 
      public ConditionType aura_Ul;	//!< オーラ覚醒化条件 
      public ConditionType aura_Ol;	//!< オーラ朧化条件 
      public ConditionType aura_Dr;	//!< オーラ業火化条件 
      public ConditionType aura_Gr;	//!< オーラ氷氷化条件 
      public CheckType parameter_H;	//!< 体力攻撃力チェック上限 
      public CheckType parameter_L;	//!< 体力攻撃力チェック下限 
      public PlaceType place;		//!< 場所類条件. 
      public int monsterNum_H;	//!< あるモンスター数High. 
      public int monsterNum_L;	//!< あるモンスター数Low. 
      /// <summary>
      /// Copied unchanged into the judge data, next to StartAction.aiBlockId, which carries the
      /// same kind of ID.
      /// </summary>
      public int aiBlockId;			//!< AIBlockID. 
      public Attribute attribute;	//!< 属性条件. 
      public int combo_H;				//!< コンボ上昇値条件. 
    }

    [Serializable]
    public class StartAction
    {
      public int aiBlockId;			//!< AIBlockID. 
      public ActionType startAction;	//!< 開始時行動. 
    }

    // モンスター固有情報.
    [Serializable]
    public class MonsterOption
    {
      /// <summary>
      /// Key used by GetProfile and by the import's add-or-replace step. Validate also treats 0 as
      /// no data.
      /// </summary>
      public int monsterId;			//!< モンスターID.
      public string animPrefix;			//!< アニメーション名プレフィックス 
      public string baseModel;		//!< ベースモデル名（base下のパス） 
      public string model;            //!< モデル名. 
      public string seName;			//!< 決着SEファイル名. 
      /// <summary>
      /// ConvertOption emits this as the enum member name through ToString(), so renaming a
      /// MonsterSize member changes the converted text.
      /// </summary>
      public MonsterSize size = MonsterSize.M;		//!< 規模（サイズ）. 
      public float scale = 1.0f;		//!< スケール倍率.  配置時にscaleを乗算する.
      public float offsetX;			//!< オフセット値 
      public float offsetY;			//!< オフセット値 
      public float offsetZ;			//!< オフセット値 
      public ActionType startAction;	//!< 開始時アクション. 
      /// <summary>
      /// Replaced after import by the effectNodeN keys, so any value that JsonUtils.Import read for
      /// this field is overwritten.
      /// </summary>
      public string[] effectNodes;		//!< エフェクトノード配列. 
      public string[] weakNodes;		//!< 弱点ノード配列.
      /// <summary>
      /// Import fills this by OR-ing every PropertyFlag in propertyList; for example, a list
      /// holding only AntiGearBurst gives 1.
      /// </summary>
      public int propertyFlag;			//!< 属性フラグ. 
    };

    [Serializable]
    public class Profile
    {
      /// <summary>
      /// Source for ConvertActionParams; a null array converts to an empty one.
      /// </summary>
      public ParamInfo[] paramInfos;	//!< パラメータ. 
      /// <summary>
      /// Index 0 is always the lowLevelSequence list after import, and it is the fallback list for
      /// unmatched conditions.
      /// </summary>
      public OrderList[] orderTable;	//!< 行動順序テーブル. 
      public Condition[] conditions;	//!< コンディション. 
      public StartAction[] startActions;	//!< 開始行動. 
      public MonsterOption option;		//!< モンスター固有情報. 
    }

    [Serializable]
    public class NewProfile
    {
      /// <summary>
      /// The five fields hold Profile's sections converted by GetNewProfile, and Validate copies
      /// them onto SimJsonBattleMonsterData.
      /// </summary>
      public SimJsonMonsterActionParamData[] actionParams;
      public SimJsonMonsterActionOrderData[] actionOrders;
      public SimJsonMonsterActionJudgeData[] actionJudges;
      public SimJsonMonsterStartActionData[] startActions;
      public SimJsonMonsterOptionData option;
    }

    /// <summary>
    /// Backed by byte so that ConvertActionJudges can cast it straight to the byte fields of the
    /// judge data.
    /// </summary>
    public enum CheckType : byte
    {
      None,		// 該当なし
      Check,		// チェック
    };

    /// <summary>
    /// Also byte-backed and cast to byte during conversion, so the numeric values None=0, Active=1,
    /// Deactive=2 are what the judge data carries.
    /// </summary>
    public enum ConditionType : byte
    {
      None,		// 該当なし
      Active,		// レベル以上
      Deactive,	// レベル以下
    };

    // 行動種別.
    public enum ActionType
    {
      /// <summary>
      /// Cast to int wherever it is converted. The special actions from 1001 onward share their
      /// numbers with the matching ActionFunc members.
      /// </summary>
      Idle = 0, // 反応待ち（何もしない）

      Attack01 = 1, // 通常食らいつき

      Attack02 = 2, // 通常すくい上げ

      Attack03 = 3, // 雷落とし

      Attack04 = 4, // 種マシンガン

      Attack05 = 5, // 滝ブレス

      Attack06 = 6, // 巨大腕叩きつけ

      Attack07 = 7, // ダッシュ跳び

      Attack08 = 8, // 回転しっぽ黒色体力

      Attack09 = 9, // 火炎連弾

      Attack10 = 10, // ツタ鞭

      Attack11 = 11, // 巣蜂突撃

      Attack12 = 12, // 毒ガス

      Attack13 = 13, // ゴロゴロ

      Attack14 = 14,  // 首振り弾

      Attack15 = 15,  // クリスタルアロー

      Attack16 = 16,  // 食事

      Attack17 = 17,  // 突進

      Attack18 = 18,  // 串刺し小

      Attack19 = 19,  // NotUse

      Attack20 = 20,  // 噴射

      Attack21 = 21,  // 細胞分裂

      Attack22 = 22,  // センチネル砲撃

      Attack23 = 23,  // 酸弾

      Attack24 = 24,  // りんぷん

      Attack25 = 25,  // ヘルブレイズ

      Attack26 = 26,  // 尾弾き

      Attack27 = 27,  // パワー体当たり

      Attack28 = 28,  // スロー体当たり

      Attack29 = 29,  // 嘆きのブレス

      Attack30 = 30,  // 針攻撃

      Attack31 = 31,  // 光爆弾

      Attack32 = 32,  // 飛爪

      Attack33 = 33,  // 癒やしのブレス

      Attack34 = 34,  // 爪転移

      Attack35 = 35,  // 角震脚

      Attack36 = 36,  // NotUse

      Attack37 = 37,  // はたき落とし

      Attack38 = 38,  // マチェット薙ぎ

      Attack39 = 39,  // 瘴気の雨

      Attack40 = 40,  // 鱗撒き

      Attack41 = 41,  // 潜水（風）

      Attack42 = 42,  // 滝などを波にのみ込まれる音

      Attack43 = 43,  // 氷結

      Attack44 = 44,  // 渾身の王冠攻撃

      Attack45 = 45,  // 炎ブレス

      Attack46 = 46,  // 水魔法

      Attack47 = 47,  // ブレス・鉤爪

      Attack48 = 48,  // 癒しの光

      Attack49 = 49,  // 毒液

      Attack50 = 50,  // 呪文または唸り呪文

      Attack51 = 51,  // ジャンプ

      Attack52 = 52,  // 火だるま空中

      Attack53 = 53,  // オーラブレス

      Attack54 = 54,  // 熱球

      Attack55 = 55,  // 癒しのお香

      Attack56 = 56,  // 雷弾

      Attack57 = 57,  // 前足攻撃

      Attack58 = 58,  // 噛み付く・飲み込む

      Attack59 = 59,  // 疾走

      Attack60 = 60,  // 高速移動

      Attack61 = 61,  // ブレス

      Attack62 = 62,  // 光弾

      Attack63 = 63,  // 飛泥ブレス

      Attack64 = 64,  // 土魔法（左右対称）

      Attack65 = 65,  // 土魔法（平地猛進）

      Attack66 = 66,  // イグナイトブレス

      Attack67 = 67,  // 究極（プラズマブレス）

      Attack68 = 68,  // 火炎降らし

      Attack69 = 69,  // 氷結攻撃穴（始まりと終わり）

      Attack70 = 70,  // 魔方陣

      Attack71 = 71,  // はたき

      Attack72 = 72,  // 召喚

      Attack73 = 73,  // 頭突き

      Attack74 = 74,  // 樹木針攻撃

      Attack75 = 75,  // 激強（水）

      Attack76 = 76,  // 激強（火）

      Attack77 = 77,  // 水操作魔

      Attack78 = 78,  // 飛雷

      Attack79 = 79,  // 噛み付く2

      Attack80 = 80,  // 眼球レーザー

      Attack81 = 81,  // 炎回転

      Attack82 = 82,  // 毒ブレス

      Attack83 = 83,  // ロング火炎攻撃

      Attack84 = 84,  // 植物召喚

      Attack85 = 85,  // 波状攻撃

      Attack86 = 86,  // テレポート

      Attack87 = 87,  // NotUse

      Attack88 = 88,  // イカリング

      Attack89 = 89,  // 砂嵐

      Attack90 = 90,  // 青

      Attack91 = 91,  // 赤

      Attack92 = 92,  // 黄

      Attack93 = 93,  // 無

      Attack94 = 94,  // 泡出現

      Attack95 = 95,  // トリプル火炎

      Attack96 = 96,  // NotUse

      Attack97 = 97,  // 木ブレス

      Attack98 = 98,  // ワイドレーザー

      Attack99 = 99, // ワープ

      Attack100 = 100, // あいり津波砲
      
      // Special Attack.

      Capture = 1001,  // 捕獲.

      ChildGuard = 1002, // 子供モンスターのかばう.

      ThrowHunter = 1003, // ハンターの投げ飛ばし.

      AlterAttr = 1004,  // 相手の毒消し.

      SpawnPawn = 1005,  // 分身生成.

      ThrustThunder = 1006,  // 打ち上げ落雷.

      CaptureSucker = 1007,  // 張り付き.

      SwallowHunter = 1008,  // 丸呑み.
    };

    // 攻撃関数.
    public enum ActionFunc
    {
      /// <summary>
      /// Converted with an int cast, so the numeric values must stay in step with ActionType's
      /// special range 1001 to 1008.
      /// </summary>
      None = 0,  // 通常.

      DownAttack = 1,   // ダウン時専用攻撃. ローオーダー使用時のみ有効.

      Capture = 1001,  // 捕獲.

      ChildGuard = 1002, // 子供モンスターのかばう.

      ThrowHunter = 1003, // ハンターの投げ飛ばし.

      AlterAttr = 1004,  // 相手の毒消し.

      SpawnPawn = 1005,  // 分身生成.

      ThrustThunder = 1006,  // 打ち上げ落雷.

      CaptureSucker = 1007,  // 張り付き.

      SwallowHunter = 1008,  // 丸呑み.
    };

    // 反撃.
    public enum SubAction
    {
      None = 0,		//！<何もしない. 
      WeakPoint = 1,	//！< 弱点. 
      Trapping = 2,	//！< 捕捉. 
      Counter = 3,	//！< かばう. 
    };

    // ガード可否. 
    public enum AllowGuard
    {
      /// <summary>
      /// Cast to int into SimJsonMonsterAttackHitInfo.guard. Ok is 0, so a hit with no guardN key
      /// on import stays guardable.
      /// </summary>
      Ok = 0,			//！<可能. 
      JustGuardOnly = 1,	//！<リバーサルガードのみ可能. 
      Invalidate = 2,		//！<不可能. 
    };

    // 属性. 
    public enum Attribute
    {
      /// <summary>
      /// None is 0, so a hit imported without an attributeN key converts to attribute 0.
      /// </summary>
      None = 0,			//！< 無名. 
      Fire = 1,			//！< 攻火. 
      Water = 2,			//！< 守水. 
      Wood = 3,			//！< 攻木. 
      Light = 4,			//! 癒符. 
      Dark = 5,			//！< 攻月. 
      Unattributed = 6,	//！< 特殊属性.
    };

    public enum AffectTarget
    {
      /// <summary>
      /// Hunter is 0 and is therefore the target of any hit imported without a targetN key.
      /// </summary>
      Hunter = 0,
      HunterAll = 1,
      Monster = 2,
      MonsterAll = 3,
    };

    /// <summary>
    /// Members are meant to be combined with |; the import ORs all listed flags into
    /// MonsterOption.propertyFlag.
    /// </summary>
    [FlagsAttribute]
    public enum PropertyFlag
    {
      None = 0,		//！< 該当なし. 
      AntiGearBurst = (1 << 0),		//！< 潜心無視. 
    };

    public enum PlaceType : byte
    {
      None,
      OnGround,
    }

    //!< ガード条件. 
    public enum CondGuard
    {
      None,		//! ガード条件なし. 
      Guard,		//! 通常ガード. 
      GuardAll,		//! 最大ガード. 
      JustGuard,		//! ジャストガード. 
      JustGuardAll,	//! 最大ジャスガード. 
    }

    //----------------------------------------------------------------------
    // Singleton.

    static private MonsterData instance = null;

    /// <summary>
    /// Created on first access through LocalDatabase.CreateTable and then cached in the static
    /// field.
    /// </summary>
    public static MonsterData Instance 
    { 
      get 
      {
        if (instance == null)
        {
          instance = LocalDatabase.CreateTable<MonsterData>();
        }
        return instance;
      }
    }

    /// <summary>
    /// Drops the cached table so that the next Instance access creates a new one.
    /// </summary>
    public static void ClearInstance()
    {
      instance = null;
    }
    //----------------------------------------------------------------------
    // Member.

    public Profile[] profiles;		//!< プロフィール配列. 

    //----------------------------------------------------------------------
    // Public.

    public NewProfile GetNewProfile(int monsterId)
    {
      // With a non-empty profiles array this is never null, because GetProfile falls back to the
      // first profile.
      Profile profile = GetProfile(monsterId);

      return new NewProfile
      {
        actionParams = ConvertActionParams(profile),
        actionOrders = ConvertActionOrders(profile),
        actionJudges = ConvertActionJudges(profile),
        startActions = ConvertStartActions(profile),
        option = ConvertOption(profile.option),
      };
    }

    public Profile GetProfile(int monsterId)
    {
      // The profiles[0] fallback below depends on this: with an empty array the index would be out
      // of range.
      SysDebug.Assert(profiles.Length > 0);

      Profile profile = Array.Find(profiles,
        p => p.option.monsterId == monsterId
      );

      // An unknown ID returns the first profile. For example, with profiles for IDs 3 and 7,
      // asking for 9 yields the profile for 3.
      return profile != null ? profile : profiles[0];
    }

    public bool Validate(SimJsonBattleMonsterData monsterData)
    {
      // True when the incoming data already has an option with a nonzero monster ID; that data is
      // left unchanged and true is returned. Otherwise all five sections are overwritten from this
      // table's profile for monsterData.monsterId, and false is returned.
      bool emptyData = monsterData.option != null && monsterData.option.monsterId != 0;
      if (!emptyData)
      {
        NewProfile profile = GetNewProfile(monsterData.monsterId);
        monsterData.actionParams = profile.actionParams;
        monsterData.actionOrders = profile.actionOrders;
        monsterData.actionJudges = profile.actionJudges;
        monsterData.startActions = profile.startActions;
        monsterData.option = profile.option;
      }
      return emptyData;
    }

    //----------------------------------------------------------------------
    // Convert : ver3.0

    public SimJsonMonsterActionParamData[] ConvertActionParams(Profile profile)
    {
      // Used to turn effect names into pack indexes for both the hit-level affect and the
      // action-level trapAffect.
      AffectBaseData affectData = AffectBaseData.Instance;

      // A missing source array gives an empty result rather than null. The other Convert methods
      // follow the same pattern, so consumers can loop without null checks.
      SimJsonMonsterActionParamData[] paramInfos = profile.paramInfos != null
        ? new SimJsonMonsterActionParamData[profile.paramInfos.Length]
        : new SimJsonMonsterActionParamData[0];

      for (int i = 0; i < paramInfos.Length; i++)
      {
        ParamInfo param = profile.paramInfos[i];

        SimJsonMonsterAttackHitInfo[] hitInfos = param.hitInfos != null
          ? new SimJsonMonsterAttackHitInfo[param.hitInfos.Length]
          : new SimJsonMonsterAttackHitInfo[0];

        // Each hit keeps its position, so hit j of the converted action matches frameN and rateN
        // with N = j + 1 from the import.
        for (int j = 0; j < hitInfos.Length; j++)
        {
          HitInfo hitInfo = param.hitInfos[j];

          // Enum fields become ints and the affect name becomes an index; everything else is
          // copied as is.
          hitInfos[j] = new SimJsonMonsterAttackHitInfo()
          {
            frame = hitInfo.frame,
            rate = hitInfo.rate,
            guard = (int)hitInfo.guard,
            shrinkRate = hitInfo.shrinkRate,
            downRate = hitInfo.downRate,
            affectRef = affectData.GetAffectPackIndex(hitInfo.affect),
            affectTarget = (int)hitInfo.affectTarget,
            attribute = (int)hitInfo.attribute,
          };
        }

        // trapAffect is the only field here that changes meaning, from a name to an affect pack
        // index. The rest are copies or int casts.
        paramInfos[i] = new SimJsonMonsterActionParamData()
        {
          actionType = (int)param.actionType,
          actionFunc = (int)param.actionFunc,
          name = param.name,
          effectName = param.effectName,
          speed = param.speed,
          loopCount = param.loopCount,
          loopCountC = param.loopCountC,
          timeScale = param.timeScale,
          loopTimeScale = param.loopTimeScale,
          permission = param.permission,
          startFrameA = param.startFrameA,
          endFrameA = param.endFrameA,
          startFrameB = param.startFrameB,
          endFrameB = param.endFrameB,
          startFrameC = param.startFrameC,
          endFrameC = param.endFrameC,
          startFrameD = param.startFrameD,
          endFrameD = param.endFrameD,
          weakPoint = param.weakPoint,
          reactionDamageRate = param.reactionDamageRate,
          changeState = param.changeState,
          reaction = (int)param.reaction,
          trapAffect = affectData.GetAffectPackIndex(param.trapAffect),
          affectTarget = param.affectTarget,
          shrinkRate = param.shrinkRate,
          counterAction = (int)param.counterAction,
          startPos = param.startPos,
          flipPosA = param.flipPosA,
          flipPosB = param.flipPosB,
          flipPosC = param.flipPosC,
          flipPosD = param.flipPosD,
          startDamage = param.startDamage,
          flipDamageA = param.flipDamageA,
          flipDamageB = param.flipDamageB,
          flipDamageC = param.flipDamageC,
          flipDamageD = param.flipDamageD,
          condGuard = (int)param.condGuard,
          thenState = param.thenState,
          thenAction = (int)param.thenAction,
          extraParam1 = param.extraParam1,
          extraParam2 = param.extraParam2,
          extraParam3 = param.extraParam3,
          extraParam4 = param.extraParam4,
          extraParam5 = param.extraParam5,

          hitInfos     = hitInfos,
        };
      }
      return paramInfos;
    }

    public SimJsonMonsterActionOrderData[] ConvertActionOrders(Profile profile)
    {
      // The position of each list in orderTable becomes its orderId, which is what
      // Condition.lowLevelRefId points at.
      SimJsonMonsterActionOrderData[] actionOrders = profile.orderTable != null
        ? new SimJsonMonsterActionOrderData[profile.orderTable.Length]
        : new SimJsonMonsterActionOrderData[0];

      for (int i = 0; i < actionOrders.Length; i++)
      {
        OrderList orderTable = profile.orderTable[i];

        SimJsonMonsterActionOrderParamData[] orders = orderTable.infos != null
          ? new SimJsonMonsterActionOrderParamData[orderTable.infos.Length]
          : new SimJsonMonsterActionOrderParamData[0];

        for (int j = 0; j < orders.Length; j++)
        {
          OrderInfo orderInfo = orderTable.infos[j];

          // restartPoint turns into a bool that is true for any non-empty text, so only whether
          // the field is set matters, not what it says.
          orders[j] = new SimJsonMonsterActionOrderParamData()
          {
            actionType = (int)orderInfo.actionType,
            interval = orderInfo.interval,
            restartPoint = !string.IsNullOrEmpty(orderInfo.restartPoint),
          };
        }

        // orderId is the array index, which is why OrderAttackData can index its order array
        // directly by this ID.
        actionOrders[i] = new SimJsonMonsterActionOrderData()
        {
          orderId = i,
          orders = orders,
        };
      }
      return actionOrders;
    }

    public SimJsonMonsterActionJudgeData[] ConvertActionJudges(Profile profile)
    {
      SimJsonMonsterActionJudgeData[] actionJudges = profile.conditions != null
        ? new SimJsonMonsterActionJudgeData[profile.conditions.Length]
        : new SimJsonMonsterActionJudgeData[0];

      for (int i = 0; i < actionJudges.Length; i++)
      {
        Condition condition = profile.conditions[i];

        // condId is 1-based, so the first condition gets 1 and the third gets 3, while orderId
        // keeps the 0-based orderTable index from lowLevelRefId.
        actionJudges[i] = new SimJsonMonsterActionJudgeData()
        {
          condId = (i + 1),
          orderId = condition.lowLevelRefId,
          passedTime_H = condition.passedTime_H,
          passedTime_L = condition.passedTime_L,
          remainRate_H = condition.remainRate_H,
          remainRate_L = condition.remainRate_L,
          condition_Ps = (byte)condition.condition_Ps,
          condition_Dk = (byte)condition.condition_Dk,
          condition_Ag = (byte)condition.condition_Ag,
          condition_Iv = (byte)condition.condition_Iv,
          condition_St = (byte)condition.condition_St,
          condition_ST = (byte)condition.condition_ST,
          condition_Sl = (byte)condition.condition_Sl,
          condition_Fl = (byte)condition.condition_Fl,
          condition_Fr = (byte)condition.condition_Fr,
          condition_Bi = (byte)condition.condition_Bi,
          condition_Sh = (byte)condition.condition_Sh,
          aura_Ba = (byte)condition.aura_Ba,
          aura_Dm = (byte)condition.aura_Dm,
          aura_Ht = (byte)condition.aura_Ht,
          aura_Cd = (byte)condition.aura_Cd,
          aura_Wd = (byte)condition.aura_Wd,
          aura_Lt = (byte)condition.aura_Lt,
          aura_Hl = (byte)condition.aura_Hl,
          aura_Pu = (byte)condition.aura_Pu,
          aura_Ac = (byte)condition.aura_Ac,
          aura_Ag = (byte)condition.aura_Ag,
          aura_Ar = (byte)condition.aura_Ar,
          aura_If = (byte)condition.aura_If,
          aura_Ul = (byte)condition.aura_Ul,
          aura_Ol = (byte)condition.aura_Ol,
          aura_Dr = (byte)condition.aura_Dr,
          aura_Gr = (byte)condition.aura_Gr,
          aura_Af = (byte)condition.aura_Af,
          aura_Aw = (byte)condition.aura_Aw,
          aura_Ao = (byte)condition.aura_Ao,
          aura_Al = (byte)condition.aura_Al,
          aura_Ad = (byte)condition.aura_Ad,
          parameter_H = (byte)condition.parameter_H,
          parameter_L = (byte)condition.parameter_L,
          place = (byte)condition.place,
          monsterNum_H = condition.monsterNum_H,
          monsterNum_L = condition.monsterNum_L,
          aiBlockId = condition.aiBlockId,
          attribute = (int)condition.attribute,
          combo_H = condition.combo_H,
        };
      }
      return actionJudges;
    }

    /// <summary>
    /// Each StartAction becomes one record with its AI block ID and its action type as an int.
    /// </summary>
    public SimJsonMonsterStartActionData[] ConvertStartActions(Profile profile)
    {
      SimJsonMonsterStartActionData[] startActions = profile.startActions != null
        ? new SimJsonMonsterStartActionData[profile.startActions.Length]
        : new SimJsonMonsterStartActionData[0];

      for (int i = 0; i < startActions.Length; i++)
      {
        StartAction startAction = profile.startActions[i];

        startActions[i] = new SimJsonMonsterStartActionData()
        {
          aiBlockId = startAction.aiBlockId,
          startAction = (int)startAction.startAction,
        };
      }
      return startActions;
    }

    public SimJsonMonsterOptionData ConvertOption(MonsterOption option)
    {
      // effectNodes and weakNodes are assigned by reference, and size becomes its enum name text,
      // such as "M" for the default.
      return new SimJsonMonsterOptionData()
      {
        monsterId = option.monsterId,
        animPrefix = option.animPrefix,
        baseModel = option.baseModel,
        model = option.model,
        seName = option.seName,
        size = option.size.ToString(),
        scale = option.scale,
        offsetX = option.offsetX,
        offsetY = option.offsetY,
        offsetZ = option.offsetZ,
        startAction = (int)option.startAction,
        effectNodes = option.effectNodes,
        weakNodes = option.weakNodes,
        propertyFlag = option.propertyFlag,
      };
    }

    #region Editor
    // エディター専用
    [Conditional("UNITY_EDITOR")]
    public static void ImportProfileFromJson(string path)
    {
      // Logs the path even when the file does not exist.
      SysDebug.Log("Path :" + path);

      // A missing file ends the import with no change and no error.
      if (!File.Exists(path))
      {
        return;
      }

      // Profiles already in this table are copied into the working list below, so import merges
      // with existing data instead of discarding it.
      MonsterData data = LocalDatabase.CreateTable<MonsterData>();

      StreamReader reader = new StreamReader(path);
      string jsonText = reader.ReadToEnd();
      SysJsonData j = SysJsonData.CreateFromJsonText(jsonText);

      // Expects a top-level "Sheets" list. Each sheet has a "Name" and a "Datas" object, and Datas
      // holds the named tables that JsonUtils.FindTable looks up.
      SysJsonData sheets = j.dictionary["Sheets"];

      List<Profile> profiles = data.profiles != null
        ? new List<Profile>(data.profiles)
        : new List<Profile>();

      foreach (SysJsonData s in sheets.list)
      {
        SysDebug.Log("Sheet :" + s["Name"].stringValue);

        SysJsonData dataList = s.dictionary["Datas"];
        SysJsonData temp;

        List<ParamInfo> paramInfos = new List<ParamInfo>();
        // Each actionInfo row becomes one ParamInfo. Per-hit data is spread across numbered keys
        // in the same row, so it is gathered separately below.
        foreach (SysJsonData paramData in JsonUtils.FindTable(dataList, "actionInfo").list)
        {
          var paramInfo = JsonUtils.Import<ParamInfo>(paramData);
          int hitFrame = -1;
          List<HitInfo> hitInfos = new List<HitInfo>();
          // Reads frame1 to frame10 in order and stops at the first missing key or negative value.
          // For example, frame1=12, frame2=30, frame3=-1 gives two hits.
          for (var index = 1; index <= maxHitInfoNum; ++index)
          {
            SysJsonData frameData;
            if (!paramData.dictionary.TryGetValue("frame" + index, out frameData))
            {
              break;
            }

            if (frameData.intValue < 0)
            {
              break;
            }

            hitFrame = frameData.intValue;

            HitInfo hitInfo = new HitInfo()
            {
              frame = hitFrame
            };
            hitInfos.Add(hitInfo);
          }

          // An optional hitFrame array adds only the frames beyond those already read. With two
          // frameN hits and hitFrame=[12,30,45,60], frames 45 and 60 are appended.
          int[] hitFrames = null;
          if (paramData.dictionary.TryGetValue("hitFrame", out temp))
            hitFrames = JsonUtils.Import<int[]>(temp);

          if (hitFrames != null)
            for (var index = hitInfos.Count; index < hitFrames.Length; ++index)
            {
              HitInfo hitInfo = new HitInfo()
              {
                frame = hitFrames[index]
              };
              hitInfos.Add(hitInfo);
            }

          // Fills each hit from keys with a 1-based suffix. A missing key leaves that field at its
          // default, for example rate 0 and guard Ok.
          for (var index = 0; index < hitInfos.Count; ++index)
          {
            if (paramData.dictionary.TryGetValue("rate" + (index + 1), out temp))
              hitInfos[index].rate = temp.intValue;

            if (paramData.dictionary.TryGetValue("guard" + (index + 1), out temp))
              hitInfos[index].guard = JsonUtils.Import<AllowGuard>(temp);

            if (paramData.dictionary.TryGetValue("shrinkRate" + (index + 1), out temp))
              hitInfos[index].shrinkRate = temp.intValue;

            if (paramData.dictionary.TryGetValue("downRate" + (index + 1), out temp))
              hitInfos[index].downRate = temp.intValue;

            if (paramData.dictionary.TryGetValue("effect" + (index + 1), out temp))
              hitInfos[index].affect = temp.stringValue;
            
            if (paramData.dictionary.TryGetValue("target" + (index + 1), out temp))
              hitInfos[index].affectTarget = JsonUtils.Import<AffectTarget>(temp);

            if (paramData.dictionary.TryGetValue("attribute" + (index + 1), out temp))
              hitInfos[index].attribute = JsonUtils.Import<Attribute>(temp);
          }

          // An action with no frames gets an empty array, not null.
          paramInfo.hitInfos = hitInfos.ToArray();
          paramInfos.Add(paramInfo);
        }

        ParamInfo[] paramInfoArray = paramInfos.ToArray();

		// The lowLevelSequence list is always added first, at index 0, so conditions that resolve
		// to no list point there.
		List<OrderList> orders = new List<OrderList> ();

        orders.Add(new OrderList()
          {
            lowLevelId = "lowLevelSequence",
            infos = JsonUtils.Import<OrderInfo[]>(JsonUtils.FindTable(dataList, "lowLevelSequence")),
          });

        // Each middleLevelSequence row becomes one Condition, which is linked below to an order
        // list by its lowLevelId.
        Condition[] conditions = JsonUtils.Import<Condition[]>(JsonUtils.FindTable(dataList, "middleLevelSequence"));
        if (conditions != null)
        {
          foreach (var c in conditions)
          {
            Condition condition = c;
            // Reuses an already added list with the same ID. Only when none exists is the table
            // named by the condition loaded and appended, so each distinct ID is loaded at most
            // once.
            int findIndex = orders.FindIndex(p => string.Compare(p.lowLevelId,
              condition.lowLevelId) == 0);

            if (findIndex < 0)
            {
              OrderInfo[] infos = JsonUtils.Import<OrderInfo[]>(JsonUtils.FindTable(dataList, condition.lowLevelId));
              if (infos != null)
              {
                findIndex = orders.Count;
                orders.Add(new OrderList()
                  {
                    lowLevelId = condition.lowLevelId,
                    infos = infos,
                  });
              }
            }

            SysDebug.Log("Not found lowLevelSequence :" + condition.lowLevelId);

            // When no list was found or loaded, findIndex is -1, and Mathf.Max turns it into 0,
            // the lowLevelSequence list.
            condition.lowLevelRefId = Mathf.Max(0, findIndex);
          }
        }

        StartAction[] startActions = JsonUtils.Import<StartAction[]>(JsonUtils.FindTable(dataList, "startActionInfo"));

        // Only the first row of the monsterProfile table is used as the monster's options.
        SysJsonData option = JsonUtils.FindTable(dataList, "monsterProfile").list[0];
        MonsterOption monsterOption = JsonUtils.Import<MonsterOption>(option);
        // propertyList is optional; without it, propertyFlag keeps whatever JsonUtils.Import set.
        if (option.dictionary.TryGetValue("propertyList", out temp))
        {
          PropertyFlag flag = PropertyFlag.None;

          PropertyFlag[] propertyFlags = JsonUtils.Import<PropertyFlag[]>(temp);
          foreach (PropertyFlag p in propertyFlags)
            flag |= p;

          monsterOption.propertyFlag = (int)flag;
        }

        // Profiles.
        Profile profile = new Profile()
        {
          paramInfos = paramInfoArray,
          orderTable = orders.ToArray(),
          conditions = conditions,
          startActions = startActions,
          option = monsterOption,
        };

        // エフェクトノード.
        List<string> effectNodes = new List<string>();
        // Collects effectNode1, effectNode2, … up to the limit, stopping at the first missing or
        // empty entry, so a gap ends the list.
        for (int index = 1; index <= maxEffectNodeNum; ++index)
        {
          SysJsonData nodeData;
          if (!option.dictionary.TryGetValue("effectNode" + index, out nodeData))
          {
            break;
          }

          if (string.IsNullOrEmpty(nodeData.stringValue))
          {
            break;
          }

          effectNodes.Add(nodeData.stringValue);
        }

        // Replaces any effectNodes value read by the generic import with the list built here.
        profile.option.effectNodes = effectNodes.ToArray();

        // 弱点ノード.
        List<string> weakNodes = new List<string>();
        // Same gathering for weakNode1 to weakNode3, which also stops at the first missing or
        // empty entry.
        for (int index = 1; index <= maxWeakNodeNum; ++index)
        {
          SysJsonData nodeData;
          if (!option.dictionary.TryGetValue("weakNode" + index, out nodeData))
          {
            break;
          }

          if (string.IsNullOrEmpty(nodeData.stringValue))
          {
            break;
          }

          weakNodes.Add(nodeData.stringValue);
        }

        profile.option.weakNodes = weakNodes.ToArray();

        // リストに追加 or 置き換え.
        var index2 = profiles.FindIndex(p => p.option.monsterId == profile.option.monsterId);
        // Matching is by monster ID, so a sheet whose ID is already present replaces that profile,
        // and a later sheet overrides an earlier one with the same ID.
        if (index2 < 0)
          profiles.Add(profile);
        else
          profiles[index2] = profile;
      }

      // The merged list is written back to this newly created table instance as one array.
      data.profiles = profiles.ToArray();
    }
    #endregion
  }

}
