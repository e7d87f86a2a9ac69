/*
 * Describes gear-related server exchanges in three layers: plain JSON data classes, static
 * serializers that turn them into SysJsonData dictionaries and read them back from a SysJsonReader
 * token stream, and request sequences that post form fields to a gear endpoint and keep the parsed
 * reply. A request adds only the fields whose setters ran. Then either Deserialize parses the
 * response text through the matching serializer, or cmdDummyServer runs a dummy-server sequence
 * and takes its canned reply. Both paths store the reply in __jsonResult, which GetResCode,
 * GetErrorMessage and GetResStatus read, giving -1 or an empty string until it is set. Every
 * reader uses the same loop: skip an opening brace, treat each other token as a key, read the
 * value after it, and stop at the closing brace or at end of input.
 */
using System;
using DRAROTEC;
using System.Text;
using System.Collections.Generic;

namespace Simulation
{
    /// <summary>
    /// Dummy-server sequence paired with SimSeqHttpRequestGearCategoryBonus. The request's
    /// cmdDummyServer creates it and waits on it, then casts lastRequest.result to
    /// SimJsonGearCategoryBonus, so the object passed to Done here must be of that type.
    /// </summary>
    public class SimSeqDummyServerGearCategoryBonus : SimSeqHttpDummyServerBase
		{
			
			/// <summary>
			/// Reference to the requesting sequence, handed in by that request's cmdDummyServer as
			/// this.
			/// </summary>
			private SimSeqHttpRequestGearCategoryBonus	request_;
			
			public
			SimSeqDummyServerGearCategoryBonus(
				SimSeqHttpRequestGearCategoryBonus	request)
			{
				request_ = request;
				
			}
			
			protected override void
			cmdEntry()
			{
				// Builds the canned reply with four bonus arrays of growing length: total has 2
				// entries, main 4, sub1 6 and sub2 8. main cycles types 1 and 2, sub1 types 1 to 3
				// and sub2 types 1 to 4, each cycle listed twice. Every entry has rate equal to 10
				// times its type and drop equal to its type, for example type 3 gives rate 30 and
				// drop 3.
				SimJsonGearCategoryBonus result = new SimJsonGearCategoryBonus()
				{
					total = new SimJsonGearCategoryBonusData[]{
			new SimJsonGearCategoryBonusData(){ type = 1, rate = 10, drop = 1},
			new SimJsonGearCategoryBonusData(){ type = 1, rate = 10, drop = 1},
			},
					main = new SimJsonGearCategoryBonusData[]{
			new SimJsonGearCategoryBonusData(){ type = 1, rate = 10, drop = 1},
			new SimJsonGearCategoryBonusData(){ type = 2, rate = 20, drop = 2},
			new SimJsonGearCategoryBonusData(){ type = 1, rate = 10, drop = 1},
			new SimJsonGearCategoryBonusData(){ type = 2, rate = 20, drop = 2},
			},
					sub1 = new SimJsonGearCategoryBonusData[]{
			new SimJsonGearCategoryBonusData(){ type = 1, rate = 10, drop = 1},
			new SimJsonGearCategoryBonusData(){ type = 2, rate = 20, drop = 2},
			new SimJsonGearCategoryBonusData(){ type = 3, rate = 30, drop = 3},
			new SimJsonGearCategoryBonusData(){ type = 1, rate = 10, drop = 1},
			new SimJsonGearCategoryBonusData(){ type = 2, rate = 20, drop = 2},
			new SimJsonGearCategoryBonusData(){ type = 3, rate = 30, drop = 3},
			},
					sub2 = new SimJsonGearCategoryBonusData[]{
			new SimJsonGearCategoryBonusData(){ type = 1, rate = 10, drop = 1},
			new SimJsonGearCategoryBonusData(){ type = 2, rate = 20, drop = 2},
			new SimJsonGearCategoryBonusData(){ type = 3, rate = 30, drop = 3},
			new SimJsonGearCategoryBonusData(){ type = 4, rate = 40, drop = 4},
			new SimJsonGearCategoryBonusData(){ type = 1, rate = 10, drop = 1},
			new SimJsonGearCategoryBonusData(){ type = 2, rate = 20, drop = 2},
			new SimJsonGearCategoryBonusData(){ type = 3, rate = 30, drop = 3},
			new SimJsonGearCategoryBonusData(){ type = 4, rate = 40, drop = 4},
			},
				};
				
				
				
				
				// Ends the sequence with the canned object as its result; the request reads it
				// back in its second phase.
				Done( result );
			}
		}
		
		/// <summary>
		/// Request sequence for the gear category bonus endpoint. It carries one optional field,
		/// equip, and keeps the reply it gets, parsed or canned, in __jsonResult for the status
		/// accessors and jsonResult.
		/// </summary>
		public class
		SimSeqHttpRequestGearCategoryBonus: SimSeqHttpRequestBase
		{
			/// 装備ID
			/// <summary>装備ID</summary>
			private string
				__equip;
			/// <summary>
			/// Becomes true the first time the equip setter runs and is never cleared, so
			/// setupField_ sends equip only after a caller has assigned it; an untouched request
			/// posts no fields.
			/// </summary>
			private bool
				__equip__set;
			
			/// <summary>
			/// Null until Deserialize or the second phase of cmdDummyServer stores a reply. While
			/// it is null, the three status methods return -1 or an empty string rather than
			/// reading it.
			/// </summary>
			SimJsonGearCategoryBonus	__jsonResult = null;
			
			private SysCommandRequest
				request_;
			
			public
			SimSeqHttpRequestGearCategoryBonus()
			{
			}
			
			/// 装備ID
			/// アクセスおよびシリアライズ宣言
			public string
			equip
			{
				get
				{
					return this.__equip;
				}
				// Any assignment, including an empty string, marks the field as set; the flag, not
				// the value, decides whether it is sent.
				set
				{
					this.__equip = value;
					this.__equip__set = true;
				}
			}
			/// <summary>
			/// Read-only view of the stored reply. It is null before a reply arrives, and also
			/// after cmdDummyServer if the dummy result was not a SimJsonGearCategoryBonus.
			/// </summary>
			public SimJsonGearCategoryBonus jsonResult
			{
				get{
					return this.__jsonResult;
				}
			}
			
			protected override string
			url
			{
				get
				{
					return "/socialsv/game/equip/GearCategoryBonus.do";
				}
			}
			
			protected override void
			setupField_(
				SysHttpRequest	httpRequest)
			{
				// The value is posted under the same name as the property, as form text.
				if(this.__equip__set) {
						httpRequest.AddField("equip", __equip.ToString());
					}
			}
			
			protected override object
			Deserialize(
				string	__jsonText)
			{
				// The reader is handed straight to the reply serializer, whose loop skips the
				// opening brace itself. The parsed object is both kept for the accessors and
				// returned to the caller.
				var jsonReader = new SysJsonReader(__jsonText);
				
				// クラスの形式は読み飛ばし
				
				this.__jsonResult = SimJsonGearCategoryBonusSerializer.DeserializeJsonReader(jsonReader);
			
				return this.__jsonResult;
			}
			
			protected override void
			cmdDummyServer()
			{
				// Two-step state machine keyed on phase. Phase 0 starts the dummy server and
				// advances phase, and a later call in phase 1 collects its reply; without the
				// increment every call would start another dummy server.
				switch (phase)
                {
                    case 0:
                        var dummyRequest = new SimSeqDummyServerGearCategoryBonus(this);
                        // The dummy server is built with this request so it can reach the sent
                        // values, then wrapped by setupDummyServer_ and waited on through
                        // WaitSequence.
                        WaitSequence(setupDummyServer_(dummyRequest));
						phase++;
						break;
                    case 1:
                        // The as cast yields null instead of throwing when the result has another
                        // type. In that case Done receives null, and the status methods fall back
                        // to -1 and an empty string.
                        __jsonResult = lastRequest.result as SimJsonGearCategoryBonus;
                        Done(__jsonResult);
						break;
                }
			}
			
			/// <summary>
			/// Gives -1 when no reply has been stored, otherwise the res value carried by the reply
			/// object.
			/// </summary>
			protected override int GetResCode()
			{
				if (__jsonResult == null)
				{
					return -1;
				}
				
				return __jsonResult.res;
			}
			
			/// <summary>
			/// Gives an empty string rather than null when there is no reply; otherwise it passes
			/// the reply's msg through unchanged.
			/// </summary>
			protected override string GetErrorMessage()
			{
				if (__jsonResult == null)
				{
					return string.Empty;
				}
				
				return __jsonResult.msg;
			}
			
			/// <summary>
			/// Same fallback as GetResCode, -1 without a reply, but reports the stat value instead
			/// of res.
			/// </summary>
			protected override int GetResStatus()
			{
				if (__jsonResult == null)
				{
					return -1;
				}
				
				return __jsonResult.stat;
			}
		}

    /// <summary>
    /// Converts SimJsonGearCategoryBonusData to and from JSON. Serialize renders the dictionary
    /// built by SerializeJsonData as text, and DeserializeJsonReader fills a new instance from the
    /// reader's tokens.
    /// </summary>
    public class SimJsonGearCategoryBonusDataSerializer
    {
        public static string Serialize(SimJsonGearCategoryBonusData __data)
        {
            var json_data = SerializeJsonData(__data);
            return json_data.ToString(true, true);
        }

        /// <summary>
        /// Reads key and value pairs from the reader's current position. A key absent from the JSON
        /// leaves its field at 0, a repeated key keeps its last value, and an unknown key is passed
        /// to SysJsonUtil.CheckOptionParams together with this type's name.
        /// </summary>
        public static SimJsonGearCategoryBonusData DeserializeJsonReader(SysJsonReader __reader)
        {
            var __data = new SimJsonGearCategoryBonusData();

            for (; ; )
            {
                var token = __reader.GetToken();

                // Skipping the opening brace lets this run whether or not the caller already
                // consumed it. Array readers such as the orb loop consume the element's brace
                // before calling in.
                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                // Stopping on End means truncated input returns whatever fields were read so far
                // instead of looping forever.
                if (token.type == SysJsonToken.Type.End) break;

                // Any token that is not a brace or End is taken as a key, and the matching case
                // then reads its value as the next token.
                switch (token.GetString())
                {
                    case "type":
                        // Numbers are read as long and narrowed to int. In an unchecked context a
                        // value outside the int range keeps only its low 32 bits; for example
                        // 4294967297 becomes 1.
                        __data.type = (int)__reader.GetToken().GetLong();
                        break;
                    case "rate":
                        __data.rate = (int)__reader.GetToken().GetLong();
                        break;
                    case "drop":
                        __data.drop = (int)__reader.GetToken().GetLong();
                        break;
                    default:
                        SysJsonUtil.CheckOptionParams(
                            "SimJsonGearCategoryBonusData",
                            token.GetString(),
                            __reader);
                        break;
                }
            }
            return __data;
        }

        public static SysJsonData SerializeJsonData(SimJsonGearCategoryBonusData __data)
        {
            // All three keys are written even when their value is 0, so the output always contains
            // type, rate and drop.
            var json_data = SysJsonData.CreateDictionary();
            json_data["type"] = __data.type;
            json_data["rate"] = __data.rate;
            json_data["drop"] = __data.drop;
            return json_data;
        }
    }


    public class SimJsonGearCategoryBonusData
    {

        /// <summary>
        /// 対象装備カテゴリ
        /// 1:主属性
        /// 2:第１属性
        /// 3:第２属性
        /// 4:第３属性
        /// </summary>
        public int type;

        /// <summary>
        /// 成長率・全体速度加算
        /// 被る場合は合計
        /// 加算対象は主属性のみ
        /// </summary>
        public int rate;

        /// <summary>
        /// ドロップ率加算
        /// 加算対象は全属性
        /// この値を“１０００”で割った値がFloat値となる。
        /// </summary>
        public int drop;

        public SimJsonGearCategoryBonusData()
        {
        }
    }

    
    /// <summary>
    /// Same reader and writer pattern for SimJsonGearCategoryData, which has an integer id and a
    /// string name.
    /// </summary>
    public class SimJsonGearCategoryDataSerializer
    {
        public static string Serialize(SimJsonGearCategoryData __data)
        {
            var json_data = SerializeJsonData(__data);
            return json_data.ToString(true, true);
        }

        public static SimJsonGearCategoryData DeserializeJsonReader(SysJsonReader __reader)
        {
            var __data = new SimJsonGearCategoryData();

            for (; ; )
            {
                var token = __reader.GetToken();

                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.End) break;

                switch (token.GetString())
                {
                    case "id":
                        __data.id = (int)__reader.GetToken().GetLong();
                        break;
                    case "name":
                        // name is taken as the token's string; an absent name key leaves the field
                        // at whatever SimJsonGearCategoryData's constructor sets.
                        __data.name = __reader.GetToken().GetString();
                        break;
                    default:
                        SysJsonUtil.CheckOptionParams(
                            "SimJsonGearCategoryData",
                            token.GetString(),
                            __reader);
                        break;
                }
            }
            return __data;
        }

        public static SysJsonData SerializeJsonData(SimJsonGearCategoryData __data)
        {
            var json_data = SysJsonData.CreateDictionary();
            json_data["id"] = __data.id;
            json_data["name"] = __data.name;
            return json_data;
        }
    }

    /// <summary>
    /// Flat record for one gear item. It holds base power, critical and hp, their Plus and PlusOrb
    /// additions, five element values with matching additions, levels and experience, counters and
    /// flags. orb and rodSpellOrder start as empty arrays, so a fresh instance has no null arrays
    /// for the serializer's foreach loops.
    /// </summary>
    public class SimJsonGearData
    {
        
		/// <summary>装備ID</summary>
		public int id;
		
		/// <summary>ユニークID</summary>
		public long uniqueId;
		
		/// <summary>覚醒レベル</summary>
		public int level;
		
		/// <summary>覚醒経験値</summary>
		public int exp;
		
		/// <summary>装備モンコアレベル</summary>
		public int moncoreLevel;
		
		/// <summary>装備モンコア経験値</summary>
		public int moncoreExp;
		
		/// <summary>Power</summary>
		public int power;
		
		/// <summary>Critical</summary>
		public int critical;
		
		/// <summary>Hp</summary>
		public int hp;
		
		/// <summary>Powerの覚醒値</summary>
		public int powerPlus;
		
		/// <summary>Criticalの覚醒値</summary>
		public int criticalPlus;
		
		/// <summary>Hpの覚醒値</summary>
		public int hpPlus;
		
		/// <summary>Powerのモンコア値</summary>
		public int powerPlusOrb;
		
		/// <summary>Criticalのモンコア値</summary>
		public int criticalPlusOrb;
		
		/// <summary>Hpのモンコア値</summary>
		public int hpPlusOrb;
		
		/// <summary>発生しているFire属性</summary>
		public int fire;
		
		/// <summary>発生しているWater属性</summary>
		public int water;
		
		/// <summary>発生しているWood属性</summary>
		public int wood;
		
		/// <summary>発生しているLight属性</summary>
		public int light;
		
		/// <summary>発生しているDark属性</summary>
		public int dark;
		
		/// <summary>Fireの覚醒値</summary>
		public int firePlus;
		
		/// <summary>Waterの覚醒値</summary>
		public int waterPlus;
		
		/// <summary>Woodの覚醒値</summary>
		public int woodPlus;
		
		/// <summary>Lightの覚醒値</summary>
		public int lightPlus;
		
		/// <summary>Darkの覚醒値</summary>
		public int darkPlus;
		
		/// <summary>Fireのモンコア値</summary>
		public int firePlusOrb;
		
		/// <summary>Waterのモンコア値</summary>
		public int waterPlusOrb;
		
		/// <summary>Woodのモンコア値</summary>
		public int woodPlusOrb;
		
		/// <summary>Lightのモンコア値</summary>
		public int lightPlusOrb;
		
		/// <summary>Darkのモンコア値</summary>
		public int darkPlusOrb;
		
		/// <summary>限界突破数</summary>
		public int exceedLimit;
		
		/// <summary>
		/// 覚醒状態か？
		/// false:進化前
		/// true:進化後
		/// </summary>
		public bool awake;
		
		/// <summary>覚醒してから進化が行われた回数</summary>
		public int awakeCount;
		
		/// <summary>お気に入りフラグ</summary>
		public bool favorite;
		
		/// <summary>新規装備フラグ</summary>
		public bool isNew;
		
		/// <summary>装備パワー</summary>
		public int gearPower;
		
		/// <summary>穴配置情報</summary>
		public SimJsonOrbData[] orb = new SimJsonOrbData[]{};
		
		/// <summary>秘伝の書き込み情報</summary>
		public int[] rodSpellOrder = new int[]{};
		

        public SimJsonGearData()
        {
        }
    }

    /// <summary>
    /// Converts SimJsonGearData to and from JSON. It adds two array cases to the usual key loop:
    /// orb holds objects and rodSpellOrder holds integers.
    /// </summary>
    public class SimJsonGearDataSerializer
    {
        public static string Serialize(SimJsonGearData __data)
        {
            var json_data = SerializeJsonData(__data);
            return json_data.ToString(true, true);
        }

        /// <summary>
        /// Fills a new SimJsonGearData from the token stream. Keys that are missing keep their
        /// defaults: 0, false, or the empty orb and rodSpellOrder arrays.
        /// </summary>
        public static SimJsonGearData DeserializeJsonReader(SysJsonReader __reader)
        {
            var __data = new SimJsonGearData();

            for (; ; )
            {
                var token = __reader.GetToken();

                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.End) break;

                switch (token.GetString())
                {
                    case "id":
                        __data.id = (int)__reader.GetToken().GetLong();
                        break;
                    case "uniqueId":
                        // uniqueId is kept as a full long, unlike the other numeric fields, which
                        // are narrowed to int.
                        __data.uniqueId = __reader.GetToken().GetLong();
                        break;
                    case "orb":
                        {
                            var list = new List<SimJsonOrbData>();
                            // Array loop: the opening bracket is skipped, and a closing bracket or
                            // End finishes it. Every other token marks one element, so [] gives a
                            // zero-length orb array, and the new array replaces any earlier value.
                            for (; ; )
                            {
                                var valueToken = __reader.GetToken();

                                if (valueToken.type == SysJsonToken.Type.ArrayBegin)  continue;
                                if (valueToken.type == SysJsonToken.Type.ArrayEnd)  break;
                                if (valueToken.type == SysJsonToken.Type.End)  break;

                                // The element's leading token is consumed here and not passed on,
                                // so the orb deserializer continues from the position after it and
                                // reads that element.
                                list.Add(SimJsonOrbDataSerializer.DeserializeJsonReader(__reader));
                                
                            }
                            // Replaces the initial empty array even when the JSON array was empty.
                            __data.orb = list.ToArray();
                        }
                        break;
                    case "level":
                        __data.level = (int)__reader.GetToken().GetLong();
                        break;
                    case "exp":
                        __data.exp = (int)__reader.GetToken().GetLong();
                        break;
                    case "moncoreLevel":
                        __data.moncoreLevel = (int)__reader.GetToken().GetLong();
                        break;
                    case "moncoreExp":
                        __data.moncoreExp = (int)__reader.GetToken().GetLong();
                        break;
                    case "power":
                        __data.power = (int)__reader.GetToken().GetLong();
                        break;
                    case "critical":
                        __data.critical = (int)__reader.GetToken().GetLong();
                        break;
                    case "hp":
                        __data.hp = (int)__reader.GetToken().GetLong();
                        break;
                    case "powerPlus":
                        __data.powerPlus = (int)__reader.GetToken().GetLong();
                        break;
                    case "criticalPlus":
                        __data.criticalPlus = (int)__reader.GetToken().GetLong();
                        break;
                    case "hpPlus":
                        __data.hpPlus = (int)__reader.GetToken().GetLong();
                        break;
                    case "powerPlusOrb":
                        __data.powerPlusOrb = (int)__reader.GetToken().GetLong();
                        break;
                    case "criticalPlusOrb":
                        __data.criticalPlusOrb = (int)__reader.GetToken().GetLong();
                        break;
                    case "hpPlusOrb":
                        __data.hpPlusOrb = (int)__reader.GetToken().GetLong();
                        break;
                    case "fire":
                        __data.fire = (int)__reader.GetToken().GetLong();
                        break;
                    case "water":
                        __data.water = (int)__reader.GetToken().GetLong();
                        break;
                    case "wood":
                        __data.wood = (int)__reader.GetToken().GetLong();
                        break;
                    case "light":
                        __data.light = (int)__reader.GetToken().GetLong();
                        break;
                    case "dark":
                        __data.dark = (int)__reader.GetToken().GetLong();
                        break;
                    case "firePlus":
                        __data.firePlus = (int)__reader.GetToken().GetLong();
                        break;
                    case "waterPlus":
                        __data.waterPlus = (int)__reader.GetToken().GetLong();
                        break;
                    case "woodPlus":
                        __data.woodPlus = (int)__reader.GetToken().GetLong();
                        break;
                    case "lightPlus":
                        __data.lightPlus = (int)__reader.GetToken().GetLong();
                        break;
                    case "darkPlus":
                        __data.darkPlus = (int)__reader.GetToken().GetLong();
                        break;
                    case "firePlusOrb":
                        __data.firePlusOrb = (int)__reader.GetToken().GetLong();
                        break;
                    case "waterPlusOrb":
                        __data.waterPlusOrb = (int)__reader.GetToken().GetLong();
                        break;
                    case "woodPlusOrb":
                        __data.woodPlusOrb = (int)__reader.GetToken().GetLong();
                        break;
                    case "lightPlusOrb":
                        __data.lightPlusOrb = (int)__reader.GetToken().GetLong();
                        break;
                    case "darkPlusOrb":
                        __data.darkPlusOrb = (int)__reader.GetToken().GetLong();
                        break;
                    case "exceedLimit":
                        __data.exceedLimit = (int)__reader.GetToken().GetLong();
                        break;
                    case "awake":
                        // awake, favorite and isNew are read with GetBool rather than as numbers.
                        __data.awake = __reader.GetToken().GetBool();
                        break;
                    case "awakeCount":
                        __data.awakeCount = (int)__reader.GetToken().GetLong();
                        break;
                    case "favorite":
                        __data.favorite = __reader.GetToken().GetBool();
                        break;
                    case "isNew":
                        __data.isNew = __reader.GetToken().GetBool();
                        break;
                    case "gearPower":
                        __data.gearPower = (int)__reader.GetToken().GetLong();
                        break;
                    case "rodSpellOrder":
                        {
                            var list = new List<int>();
                            for (; ; )
                            {
                                var valueToken = __reader.GetToken();

                                if (valueToken.type == SysJsonToken.Type.ArrayBegin)  continue;
                                if (valueToken.type == SysJsonToken.Type.ArrayEnd)  break;
                                if (valueToken.type == SysJsonToken.Type.End)  break;

                                // Unlike orb, each element is the value token itself, narrowed to
                                // int and kept in order; for example [3,1,2] gives {3,1,2}.
                                list.Add((int)valueToken.GetLong());
                            }
                            __data.rodSpellOrder = list.ToArray();
                        }
                        break;
                    default:
                        SysJsonUtil.CheckOptionParams(
                            "SimJsonGearData",
                            token.GetString(),
                            __reader);
                        break;
                }
            }
            return __data;
        }

        /// <summary>
        /// Scalar fields are written unconditionally, in declaration order. Array keys are reached
        /// only through Add inside the loops, so with an empty orb or rodSpellOrder the indexer is
        /// never used for that key.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonGearData __data)
        {
            var json_data = SysJsonData.CreateDictionary();
            json_data["id"] = __data.id;
            json_data["uniqueId"] = __data.uniqueId;
            // Each orb goes through the orb serializer's SerializeJsonData.
            foreach(var val in __data.orb){
                json_data["orb"].Add(
                    SimJsonOrbDataSerializer.SerializeJsonData(val));
            }
            json_data["level"] = __data.level;
            json_data["exp"] = __data.exp;
            json_data["moncoreLevel"] = __data.moncoreLevel;
            json_data["moncoreExp"] = __data.moncoreExp;
            json_data["power"] = __data.power;
            json_data["critical"] = __data.critical;
            json_data["hp"] = __data.hp;
            json_data["powerPlus"] = __data.powerPlus;
            json_data["criticalPlus"] = __data.criticalPlus;
            json_data["hpPlus"] = __data.hpPlus;
            json_data["powerPlusOrb"] = __data.powerPlusOrb;
            json_data["criticalPlusOrb"] = __data.criticalPlusOrb;
            json_data["hpPlusOrb"] = __data.hpPlusOrb;
            json_data["fire"] = __data.fire;
            json_data["water"] = __data.water;
            json_data["wood"] = __data.wood;
            json_data["light"] = __data.light;
            json_data["dark"] = __data.dark;
            json_data["firePlus"] = __data.firePlus;
            json_data["waterPlus"] = __data.waterPlus;
            json_data["woodPlus"] = __data.woodPlus;
            json_data["lightPlus"] = __data.lightPlus;
            json_data["darkPlus"] = __data.darkPlus;
            json_data["firePlusOrb"] = __data.firePlusOrb;
            json_data["waterPlusOrb"] = __data.waterPlusOrb;
            json_data["woodPlusOrb"] = __data.woodPlusOrb;
            json_data["lightPlusOrb"] = __data.lightPlusOrb;
            json_data["darkPlusOrb"] = __data.darkPlusOrb;
            json_data["exceedLimit"] = __data.exceedLimit;
            json_data["awake"] = __data.awake;
            json_data["awakeCount"] = __data.awakeCount;
            json_data["favorite"] = __data.favorite;
            json_data["isNew"] = __data.isNew;
            json_data["gearPower"] = __data.gearPower;
            // Each integer is appended as it stands, keeping the array's order.
            foreach(var val in __data.rodSpellOrder){
                json_data["rodSpellOrder"].Add(val);
            }
            return json_data;
        }
    }

    /// <summary>
    /// Reply of the gear evolution request: the res, stat and msg status values plus the resulting
    /// gear. gear starts as a fresh SimJsonGearData, so it is not null when the JSON has no gear
    /// key.
    /// </summary>
    public class SimJsonGearEvolution
    {
        public int res;
        public int stat;
        /// <summary>
        /// Starting empty means a reply without a msg key yields an empty message, not null.
        /// </summary>
        public string msg = string.Empty;
        public SimJsonGearData gear = new SimJsonGearData();

        public SimJsonGearEvolution()
        {
        }
    }

    public class SimJsonGearEvolutionSerializer
    {
        public static string Serialize(SimJsonGearEvolution __data)
        {
            var json_data = SerializeJsonData(__data);
            return json_data.ToString(true, true);
        }

        public static SimJsonGearEvolution DeserializeJsonReader(SysJsonReader __reader)
        {
            var __data = new SimJsonGearEvolution();

            for (; ; )
            {
                var token = __reader.GetToken();

                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.End) break;

                switch (token.GetString())
                {
                    case "res":
                        __data.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        __data.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        __data.stat = (int)__reader.GetToken().GetLong();
                        break;
                    case "gear":
                        // gear is an object value. The nested reader skips its opening brace with
                        // continue, reads keys up to the matching closing brace, and leaves the
                        // reader at this object's next key. For example, with
                        // {"res":0,"gear":{"id":5},"stat":1} it returns after the inner brace and
                        // this loop then reads stat.
                        __data.gear = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    default:
                        SysJsonUtil.CheckOptionParams(
                            "SimJsonGearEvolution",
                            token.GetString(),
                            __reader);
                        break;
                }
            }
            return __data;
        }

        public static SysJsonData SerializeJsonData(SimJsonGearEvolution __data)
        {
            var json_data = SysJsonData.CreateDictionary();
            json_data["res"] = __data.res;
            json_data["msg"] = __data.msg;
            json_data["stat"] = __data.stat;
            json_data["gear"] = SimJsonGearDataSerializer.Serialize(__data.gear);
            return json_data;
        }
    }
    /// <summary>
    /// Dummy-server sequence paired with SimSeqHttpRequestGearEvolution, whose cmdDummyServer casts
    /// the result passed to Done to SimJsonGearEvolution.
    /// </summary>
    public class SimSeqDummyServerGearEvolution: SimSeqHttpDummyServerBase
		{
			
			private SimSeqHttpRequestGearEvolution	request_;
			
			public
			SimSeqDummyServerGearEvolution(
				SimSeqHttpRequestGearEvolution	request)
			{
				request_ = request;
				
			}
			
			protected override void
			cmdEntry()
			{
				// No fields are set, so the canned reply has res 0, stat 0, an empty msg and a
				// gear whose numbers are 0, whose flags are false and whose arrays are empty.
				SimJsonGearEvolution result = new SimJsonGearEvolution()
				{
					
					
					
					
				};
				
				
				
				
				Done( result );
			}
		}
		
		/// <summary>
		/// Request sequence for the gear evolution endpoint. It has three optional fields (target,
		/// sacrifice and type) and keeps its parsed or canned reply in __jsonResult.
		/// </summary>
		public class
		SimSeqHttpRequestGearEvolution: SimSeqHttpRequestBase
		{
			/// 進化先装備のユニークID
			/// <summary>進化先装備のユニークID</summary>
			private long
				__target;
			/// <summary>
			/// Each field has its own flag because 0 is an ordinary value for target and type; only
			/// the flag tells an unassigned field from one set to 0.
			/// </summary>
			private bool
				__target__set;
			
			/// 進化素材
			/// <summary>進化素材</summary>
			private string
				__sacrifice;
			private bool
				__sacrifice__set;
			
			/// 進化タイプ取得
			/// <summary>進化タイプ取得</summary>
			private int
				__type;
			private bool
				__type__set;
			
			SimJsonGearEvolution	__jsonResult = null;
			
			private SysCommandRequest
				request_;
			
			public
			SimSeqHttpRequestGearEvolution()
			{
			}
			
			/// 進化先装備のユニークID
			/// アクセスおよびシリアライズ宣言
			public long
			target
			{
				get
				{
					return this.__target;
				}
				set
				{
					this.__target = value;
					this.__target__set = true;
				}
			}
			
			/// 進化素材
			/// アクセスおよびシリアライズ宣言
			public string
			sacrifice
			{
				get
				{
					return this.__sacrifice;
				}
				set
				{
					this.__sacrifice = value;
					this.__sacrifice__set = true;
				}
			}
			
			/// 進化タイプ取得
			/// アクセスおよびシリアライズ宣言
			public int
			type
			{
				get
				{
					return this.__type;
				}
				set
				{
					this.__type = value;
					this.__type__set = true;
				}
			}
			public SimJsonGearEvolution jsonResult
			{
				get{
					return this.__jsonResult;
				}
			}
			
			protected override string
			url
			{
				get
				{
					return "/socialsv/game/equip/GearEvolution.do";
				}
			}
			
			protected override void
			setupField_(
				SysHttpRequest	httpRequest)
			{
				// Fields are added in the fixed order target, sacrifice, type, each only if its
				// setter ran. Numbers are sent as their decimal text; for example target 1234
				// becomes "1234".
				if(this.__target__set) {
						httpRequest.AddField("target", __target.ToString());
					}
				if(this.__sacrifice__set) {
						httpRequest.AddField("sacrifice", __sacrifice.ToString());
					}
				if(this.__type__set) {
						httpRequest.AddField("type", __type.ToString());
					}
			}
			
			protected override object
			Deserialize(
				string	__jsonText)
			{
				// Same path as the category bonus request: the reply serializer reads the whole
				// text, and the object is stored for the accessors before it is returned.
				var jsonReader = new SysJsonReader(__jsonText);
				
				// クラスの形式は読み飛ばし
				
				this.__jsonResult = SimJsonGearEvolutionSerializer.DeserializeJsonReader(jsonReader);
			
				return this.__jsonResult;
			}
			
			protected override void
			cmdDummyServer()
			{
				// Same two-phase sequence as the category bonus request: phase 0 starts
				// SimSeqDummyServerGearEvolution and advances, and phase 1 takes its result.
				switch (phase)
                {
                    case 0:
                        var dummyRequest = new SimSeqDummyServerGearEvolution(this);
                        WaitSequence(setupDummyServer_(dummyRequest));
						phase++;
						break;
                    case 1:
                        // A result of another type becomes null through the as cast, and the
                        // status methods then return -1 and an empty string.
                        __jsonResult = lastRequest.result as SimJsonGearEvolution;
                        Done(__jsonResult);
						break;
                }
			}
			
			/// <summary>
			/// Example: a reply parsed from {"res":3} gives 3 here, while GetResStatus gives 0
			/// because stat keeps its default. Before any reply both return -1.
			/// </summary>
			protected override int GetResCode()
			{
				if (__jsonResult == null)
				{
					return -1;
				}
				
				return __jsonResult.res;
			}
			
			protected override string GetErrorMessage()
			{
				if (__jsonResult == null)
				{
					return string.Empty;
				}
				
				return __jsonResult.msg;
			}
			
			protected override int GetResStatus()
			{
				if (__jsonResult == null)
				{
					return -1;
				}
				
				return __jsonResult.stat;
			}
		}

    /// <summary>
    /// Data for one gear evolution: the recipe entries, the target gear id, the gold cost, comment
    /// strings, icon ids, an awake flag, a short recipe and a start time. All arrays and
    /// shortRecipe are initialised, so a reply missing those keys still yields empty values rather
    /// than null.
    /// </summary>
    public class SimJsonGearEvolutionBaseData
    {

        /// <summary>
        /// 現状のレシビ
        /// </summary>
        public SimJsonRecipeData[] recipe = new SimJsonRecipeData[0];

        /// <summary>
        /// 進化先装備ID
        /// </summary>
        public int gearId;

        /// <summary>
        /// 必要Gold
        /// </summary>
        public int gold;

        /// <summary>
        /// 必要素材に与えられるコメント群
        /// 素材全てのコメントを合わせて最大２行表示される
        /// 指定なしの場合は次にメッセージを表示
        /// lang.ini内 MSG_GEAR_EVOLUTION_0001
        /// {0}は進化先の名前
        /// </summary>
        public string[] comment = new string[0];

        /// <summary>
        /// 素材に与えられるアイコン番号群
        /// </summary>
        public int[] iconId = new int[0];

        /// <summary>
        /// 覚醒状態か否か
        /// </summary>
        public bool isAwake;

        /// <summary>
        /// ショートカット用のレシピ情報
        /// </summary>
        public SimJsonShortRecipeData shortRecipe = new SimJsonShortRecipeData();

        /// <summary>
        /// 進化開始時間
        /// </summary>
        public long startTime;

        public SimJsonGearEvolutionBaseData()
        {
        }
    }

    /// <summary>
    /// Converts SimJsonGearEvolutionBaseData to and from JSON. It handles an object array (recipe),
    /// a string array (comment), an integer array (iconId), a nested object (shortRecipe) and a
    /// long (startTime).
    /// </summary>
    public class SimJsonGearEvolutionBaseDataSerializer
    {
        public static string Serialize(SimJsonGearEvolutionBaseData __data)
        {
            var json_data = SerializeJsonData(__data);
            return json_data.ToString(true, true);
        }

        /// <summary>
        /// Fills a new instance with the usual key loop. Each array case has its own bracket loop
        /// and replaces the initial empty array even when the JSON array is empty.
        /// </summary>
        public static SimJsonGearEvolutionBaseData DeserializeJsonReader(SysJsonReader __reader)
        {
            var __data = new SimJsonGearEvolutionBaseData();

            for (; ; )
            {
                var token = __reader.GetToken();

                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.End) break;

                switch (token.GetString())
                {
                    case "recipe":
                        {
                            var list = new List<SimJsonRecipeData>();
                            for (; ; )
                            {
                                var valueToken = __reader.GetToken();

                                if (valueToken.type == SysJsonToken.Type.ArrayBegin)  continue;
                                if (valueToken.type == SysJsonToken.Type.ArrayEnd)  break;
                                if (valueToken.type == SysJsonToken.Type.End)  break;

                                // As with orb, the element's leading token is consumed here, and
                                // SimJsonRecipeDataSerializer reads the element from the position
                                // after it.
                                list.Add(SimJsonRecipeDataSerializer.DeserializeJsonReader(__reader));
                                
                            }
                            __data.recipe = list.ToArray();
                        }
                        break;
                    case "gearId":
                        __data.gearId = (int)__reader.GetToken().GetLong();
                        break;
                    case "gold":
                        __data.gold = (int)__reader.GetToken().GetLong();
                        break;
                    case "comment":
                        {
                            var list = new List<string>();
                            for (; ; )
                            {
                                var valueToken = __reader.GetToken();

                                if (valueToken.type == SysJsonToken.Type.ArrayBegin)  continue;
                                if (valueToken.type == SysJsonToken.Type.ArrayEnd)  break;
                                if (valueToken.type == SysJsonToken.Type.End)  break;

                                // Each value token is taken as a string and appended in order.
                                list.Add(valueToken.GetString());
                            }
                            __data.comment = list.ToArray();
                        }
                        break;
                    case "iconId":
                        {
                            var list = new List<int>();
                            for (; ; )
                            {
                                var valueToken = __reader.GetToken();

                                if (valueToken.type == SysJsonToken.Type.ArrayBegin)  continue;
                                if (valueToken.type == SysJsonToken.Type.ArrayEnd)  break;
                                if (valueToken.type == SysJsonToken.Type.End)  break;

                                list.Add((int)valueToken.GetLong());
                            }
                            __data.iconId = list.ToArray();
                        }
                        break;
                    case "isAwake":
                        __data.isAwake = __reader.GetToken().GetBool();
                        break;
                    case "shortRecipe":
                        // shortRecipe is an object value, so the nested reader takes over at the
                        // token after the key and replaces the default instance.
                        __data.shortRecipe = SimJsonShortRecipeDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    case "startTime":
                        // startTime is kept as a full long, unlike gearId and gold, which are
                        // narrowed to int.
                        __data.startTime = __reader.GetToken().GetLong();
                        break;
                    default:
                        SysJsonUtil.CheckOptionParams(
                            "SimJsonGearEvolutionBaseData",
                            token.GetString(),
                            __reader);
                        break;
                }
            }
            return __data;
        }

        public static SysJsonData SerializeJsonData(SimJsonGearEvolutionBaseData __data)
        {
            var json_data = SysJsonData.CreateDictionary();
            // recipe elements go through SimJsonRecipeDataSerializer.Serialize, while comment and
            // iconId values are appended as they are, in array order.
            foreach(var val in __data.recipe){
                json_data["recipe"].Add(
                    SimJsonRecipeDataSerializer.Serialize(val));
            }
            json_data["gearId"] = __data.gearId;
            json_data["gold"] = __data.gold;
            foreach(var val in __data.comment){
                json_data["comment"].Add(val);
            }
            foreach(var val in __data.iconId){
                json_data["iconId"].Add(val);
            }
            json_data["isAwake"] = __data.isAwake;
            json_data["shortRecipe"] = SimJsonShortRecipeDataSerializer.Serialize(__data.shortRecipe);
            json_data["startTime"] = __data.startTime;
            return json_data;
        }
    }

    /// <summary>
    /// Status-only reply holding res, stat and msg, with msg starting empty so a missing key does
    /// not leave it null.
    /// </summary>
    public class SimJsonGearFavorite
    {
        public int res;
        public int stat;
        public string msg = string.Empty;

        public SimJsonGearFavorite()
        {
        }
    }

    public class SimJsonGearFavoriteSerializer
    {
        public static string Serialize(SimJsonGearFavorite __data)
        {
            var json_data = SerializeJsonData(__data);
            return json_data.ToString(true, true);
        }

        /// <summary>
        /// Reads only res, msg and stat. Any other key goes to SysJsonUtil.CheckOptionParams under
        /// the SimJsonGearFavorite name.
        /// </summary>
        public static SimJsonGearFavorite DeserializeJsonReader(SysJsonReader __reader)
        {
            var __data = new SimJsonGearFavorite();

            for (; ; )
            {
                var token = __reader.GetToken();

                if (token.type == SysJsonToken.Type.ObjectBegin) continue;
                if (token.type == SysJsonToken.Type.ObjectEnd) break;
                if (token.type == SysJsonToken.Type.End) break;

                switch (token.GetString())
                {
                    case "res":
                        __data.res = (int)__reader.GetToken().GetLong();
                        break;
                    case "msg":
                        __data.msg = __reader.GetToken().GetString();
                        break;
                    case "stat":
                        __data.stat = (int)__reader.GetToken().GetLong();
                        break;
                    default:
                        SysJsonUtil.CheckOptionParams(
                            "SimJsonGearFavorite",
                            token.GetString(),
                            __reader);
                        break;
                }
            }
            return __data;
        }

        public static SysJsonData SerializeJsonData(SimJsonGearFavorite __data)
        {
            var json_data = SysJsonData.CreateDictionary();
            json_data["res"] = __data.res;
            json_data["msg"] = __data.msg;
            json_data["stat"] = __data.stat;
            return json_data;
        }
    }
	
	/// <summary>
	/// Dummy-server sequence for the favorite reply. Its cmdEntry ends with a SimJsonGearFavorite.
	/// </summary>
	public class SimSeqDummyServerGearFavorite: SimSeqHttpDummyServerBase
		{
			
			private SimSeqHttpRequestGearFavorite	request_;
			
			public
			SimSeqDummyServerGearFavorite(
				SimSeqHttpRequestGearFavorite	request)
			{
				request_ = request;
				
			}
			
			protected override void
			cmdEntry()
			{
				// No fields are set, so the canned reply has res 0, stat 0 and an empty msg.
				SimJsonGearFavorite result = new SimJsonGearFavorite()
				{
					
					
					
					
				};
				
				
				
				
				Done( result );
			}
		}
}
