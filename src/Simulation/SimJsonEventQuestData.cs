/*
 * Holds one event quest entry as plain public fields and converts it to and from the SysJson
 * types. Reading walks a SysJsonReader token by token, matches each key to a field, and hands each
 * questData element to SimJsonQuestSimpleDataSerializer. Writing builds a SysJsonData dictionary
 * field by field, and Serialize turns that dictionary into text. A key missing from the input
 * leaves its field at the initial value: strings start empty and questData starts as an empty
 * array, but unlockTime has no initializer and starts null.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// Gaia.struct.SimJsonEventQuestData
    /// </summary>
    public class SimJsonEventQuestData
    {
        /// <summary>
        /// 必須 DB参照キー
        /// </summary>
        public int eventQuestId;
        /// <summary>
        /// 必須 EventQuestType
        /// </summary>
        public int eventType;
        /// <summary>
        /// 必須 イベントバナー
        /// </summary>
        public int bannerId;
        /// <summary>
        /// 必須 クエスト枠設定Id（EventDropIcon)
        /// </summary>
        public int frameId;
        /// <summary>
        /// 必須 タイトル
        /// </summary>
        public string title = "";
        /// <summary>
        /// 必須 制限
        /// </summary>
        public string limit = "";
        /// <summary>
        /// 必須 解放条件説明
        /// </summary>
        public string unlockLimit = "";
        /// <summary>
        /// デフォルト false 必須 鍵での解放が可能
        /// </summary>
        public bool unlockByKey = false;
        /// <summary>
        /// 無料解放説明
        /// </summary>
        public string unlockFreeDetail = "";
        /// <summary>
        /// 必須 ロック状態
        /// </summary>
        public bool isLock;
        /// <summary>
        /// 必須 解放に必要なアイテムId
        /// </summary>
        public int unlockItemId;
        /// <summary>
        /// 必須 解放に必要なアイテム数
        /// </summary>
        public int unlockItemNum;
        /// <summary>
        /// 解放可能時間
        /// </summary>
        public string unlockTime;
        /// <summary>
        /// 解放可能な期間（日数）
        /// </summary>
        public int unlockCount;
        /// <summary>
        /// 解放可能状態での残り日数
        /// </summary>
        public int unlockRemainCount;
        /// <summary>
        /// 必須 クエストごとの情報
        /// </summary>
        public SimJsonQuestSimpleData[] questData = new SimJsonQuestSimpleData[0];
        /// <summary>
        /// デフォルト false 必須 完走報酬を出現させるかどうか
        /// </summary>
        public bool hasCompReward = false;
        /// <summary>
        /// クエスト日の検索に使用 GetSearchQuestDayMask
        /// </summary>
        public int mark;
        /// <summary>
        /// クエストに関連したアドベントキー
        /// </summary>
        public int adventKey;
        /// <summary>
        /// AND条件でタブ表示を行うマスク値
        /// </summary>
        public int tab;
        /// <summary>
        /// チャレンジ可能残り時間
        /// </summary>
        public int restChallenge;
        /// <summary>
        /// イベントランキングクエストか
        /// </summary>
        public bool isEventRankingQuest;
    }

    /// <summary>
    /// シリアライザー Gaia.struct.SimJsonEventQuestData
    /// </summary>
    public class SimJsonEventQuestDataSerializer
    {
#pragma warning disable 0219

        /// <summary>
        /// Builds the dictionary with SerializeJsonData and renders it as text, so a change to
        /// which fields are written belongs in SerializeJsonData.
        /// </summary>
        public static string Serialize( SimJsonEventQuestData __data )
        {
            return SerializeJsonData( __data ).ToString( true, true );
        }

        /// <summary>
        /// Reads one object, from its opening brace or just after it, up to its closing token. Each
        /// pass takes a key token and then reads that key's value token itself. Example:
        /// {"eventQuestId":5,"title":"A"} sets eventQuestId to 5 and title to "A", and every other
        /// field keeps its initial value.
        /// </summary>
        public static SimJsonEventQuestData DeserializeJsonReader( SysJsonReader __reader )
        {
            SimJsonEventQuestData data = new SimJsonEventQuestData();
            while( true ) {
                SysJsonToken token = __reader.GetToken();
                // ObjectEnd finishes this object. An Invalid token also ends the loop, so input
                // that is cut short returns the fields read so far rather than failing here.
                // ObjectBegin is skipped, so the method works whether or not the caller already
                // consumed the opening brace.
                if( token.type == SysJsonToken.Type.ObjectEnd || token.type == SysJsonToken.Type.Invalid ) { break; } else if( token.type == SysJsonToken.Type.ObjectBegin ) { continue; }
                // Any token other than those three is taken as a key name.
                string __valueName = token.GetString();
                switch( __valueName ) {
                // Integers are read as long and narrowed with (int). In C#'s default unchecked
                // context, a value outside int range keeps only its low 32 bits, so 4294967301
                // becomes 5. The inner break only leaves the do-while, and the outer break ends
                // the case.
                case "eventQuestId": do { data.eventQuestId = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "eventType": do { data.eventType = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "bannerId": do { data.bannerId = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "frameId": do { data.frameId = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "title": do { data.title = __reader.GetToken().GetString(); break; } while( false ); break;
                case "limit": do { data.limit = __reader.GetToken().GetString(); break; } while( false ); break;
                case "unlockLimit": do { data.unlockLimit = __reader.GetToken().GetString(); break; } while( false ); break;
                case "unlockByKey": do { data.unlockByKey = __reader.GetToken().GetBool(); break; } while( false ); break;
                case "unlockFreeDetail": do { data.unlockFreeDetail = __reader.GetToken().GetString(); break; } while( false ); break;
                case "isLock": do { data.isLock = __reader.GetToken().GetBool(); break; } while( false ); break;
                case "unlockItemId": do { data.unlockItemId = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "unlockItemNum": do { data.unlockItemNum = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "unlockTime": do { data.unlockTime = __reader.GetToken().GetString(); break; } while( false ); break;
                case "unlockCount": do { data.unlockCount = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "unlockRemainCount": do { data.unlockRemainCount = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                // ArrayBegin is skipped, and ArrayEnd or Invalid ends the array. Any other token,
                // normally an element's ObjectBegin, is consumed here before the element reader
                // reads the rest of that element. For [{...},{...}] the element reader runs twice
                // and a two-element array is stored; [] stores an empty array.
                case "questData": {
        List<SimJsonQuestSimpleData> __cache_questData = new List<SimJsonQuestSimpleData>();
        while( true ) {
            SysJsonToken token__cache_questData = __reader.GetToken();
            if( token__cache_questData.type == SysJsonToken.Type.ArrayEnd || token__cache_questData.type == SysJsonToken.Type.Invalid ) { break; } else if ( token__cache_questData.type == SysJsonToken.Type.ArrayBegin) { continue; }
            __cache_questData.Add( SimJsonQuestSimpleDataSerializer.DeserializeJsonReader( __reader ) );
        }
        // The collected list replaces the current array, so if questData appears twice only the
        // last array read is kept; the same last-wins rule holds for the scalar keys.
        data.questData = __cache_questData.ToArray();
                    break;
                }
                case "hasCompReward": do { data.hasCompReward = __reader.GetToken().GetBool(); break; } while( false ); break;
                case "mark": do { data.mark = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "adventKey": do { data.adventKey = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "tab": do { data.tab = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "restChallenge": do { data.restChallenge = (int)__reader.GetToken().GetLong(); break; } while( false ); break;
                case "isEventRankingQuest": do { data.isEventRankingQuest = __reader.GetToken().GetBool(); break; } while( false ); break;
                // A key not listed goes to SysJsonUtil.CheckOptionParams with this type's name.
                // This method does not read the value after such a key, so that call must consume
                // it; otherwise the next pass would take the value as a key.
                default:
                    SysJsonUtil.CheckOptionParams( "SimJsonEventQuestData", __valueName, __reader );
                    break;
                }
            }
            return data;
        }

        /// <summary>
        /// Writes one dictionary entry per field, in declaration order. Int fields are widened to
        /// long to match GetLong on the read side, while bools and strings are converted directly.
        /// </summary>
        public static SysJsonData SerializeJsonData( SimJsonEventQuestData __data )
        {
            SysJsonData jd = SysJsonData.CreateDictionary();
            jd["eventQuestId"] = (SysJsonData)(long)__data.eventQuestId;
            jd["eventType"] = (SysJsonData)(long)__data.eventType;
            jd["bannerId"] = (SysJsonData)(long)__data.bannerId;
            jd["frameId"] = (SysJsonData)(long)__data.frameId;
            jd["title"] = (SysJsonData)__data.title;
            jd["limit"] = (SysJsonData)__data.limit;
            jd["unlockLimit"] = (SysJsonData)__data.unlockLimit;
            jd["unlockByKey"] = (SysJsonData)__data.unlockByKey;
            jd["unlockFreeDetail"] = (SysJsonData)__data.unlockFreeDetail;
            jd["isLock"] = (SysJsonData)__data.isLock;
            jd["unlockItemId"] = (SysJsonData)(long)__data.unlockItemId;
            jd["unlockItemNum"] = (SysJsonData)(long)__data.unlockItemNum;
            // unlockTime is the only string here without an initializer, so it is null unless it
            // was assigned or read from input.
            jd["unlockTime"] = (SysJsonData)__data.unlockTime;
            jd["unlockCount"] = (SysJsonData)(long)__data.unlockCount;
            jd["unlockRemainCount"] = (SysJsonData)(long)__data.unlockRemainCount;
            // Each element is rendered to text by SimJsonQuestSimpleDataSerializer.Serialize, and
            // that string is cast to SysJsonData before it is appended under questData. With an
            // empty questData the loop body never runs, and jd is never indexed with this key.
            foreach( var item in __data.questData ) {
                jd["questData"].Add( (SysJsonData)SimJsonQuestSimpleDataSerializer.Serialize(item) );
            }
            jd["hasCompReward"] = (SysJsonData)__data.hasCompReward;
            jd["mark"] = (SysJsonData)(long)__data.mark;
            jd["adventKey"] = (SysJsonData)(long)__data.adventKey;
            jd["tab"] = (SysJsonData)(long)__data.tab;
            jd["restChallenge"] = (SysJsonData)(long)__data.restChallenge;
            jd["isEventRankingQuest"] = (SysJsonData)__data.isEventRankingQuest;
            return jd;
        }
    }
}
