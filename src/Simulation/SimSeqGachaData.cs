/*
 * Defines gacha record types and converts two of them, banners and capsules, between objects, a
 * token stream from SysJsonReader and a SysJsonData tree. Each DeserializeJsonReader pulls tokens
 * from one shared reader. Every token that is not a brace is taken as a key, and the token after
 * it as that key's value. The reader returns at the enclosing object's closing brace or at the end
 * of input. Capsules nest: a set array calls the same capsule reader for each element, and
 * SerializeJsonData walks set recursively in the same way. SimJsonGachaData holds a full gacha
 * definition whose arrays and strings start non-null.
 */
namespace Simulation
{
    /// <summary>
    /// Flat banner record with only int fields, so isNew is read and written here as a number,
    /// unlike the bool isNew on capsules.
    /// </summary>
    public class SimJsonGachaBannerData
    {
        public int rarity;
        public int bgId;
        public int monsterId;
        public int weaponId;
        public int helmetId;
        public int armorId;
        public int gauntletId;
        public int hp;
        public int power;
        public int isNew;
        public int totalPower;
    }
    public class SimJsonGachaBannerDataSerializer
    {

        /// <summary>
        /// The text form is always derived from SerializeJsonData, so a key added there also
        /// appears here.
        /// </summary>
        public static string Serialize(SimJsonGachaBannerData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }
        /// <summary>
        /// Reads one banner object from the reader's current position. Keys absent from the input
        /// keep their default of 0, and a repeated key overwrites the earlier value. The closing
        /// brace is consumed before returning, so a caller reading an array resumes at the next
        /// element.
        /// </summary>
        public static SimJsonGachaBannerData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            var data = new SimJsonGachaBannerData();
            while (true)
            {
                // Each pass takes either a structural token or a key; a key's value token is read
                // inside the second switch.
                var token = __reader.GetToken();
                switch (token.type)
                {
                // Skipping ObjectBegin lets the method start either before the opening brace or
                // just after it, when a caller has already consumed it.
                case DRAROTEC.SysJsonToken.Type.ObjectBegin:
                    continue;
                case DRAROTEC.SysJsonToken.Type.ObjectEnd:
                    return data;
                // If input ends without a closing brace, the fields read so far are returned
                // instead of failing.
                case DRAROTEC.SysJsonToken.Type.End:
                    return data;
                }


                switch (token.GetString())
                {
                    case "rarity": 
                        // Numbers are read as long and narrowed to int, so a value outside int
                        // range does not survive the cast unchanged.
                        data.rarity = (int)__reader.GetToken().GetLong();
                        break;
                    case "bgId": 
                        data.bgId = (int)__reader.GetToken().GetLong();
                        break;
                    case "monsterId": 
                        data.monsterId = (int)__reader.GetToken().GetLong();
                        break;
                    case "weaponId": 
                        data.weaponId = (int)__reader.GetToken().GetLong();
                        break;
                    case "helmetId": 
                        data.helmetId = (int)__reader.GetToken().GetLong();
                        break;
                    case "armorId": 
                        data.armorId = (int)__reader.GetToken().GetLong();
                        break;
                    case "gauntletId": 
                        data.gauntletId = (int)__reader.GetToken().GetLong();
                        break;
                    case "hp": 
                        data.hp = (int)__reader.GetToken().GetLong();
                        break;
                    case "power": 
                        data.power = (int)__reader.GetToken().GetLong();
                        break;
                    case "isNew": 
                        data.isNew = (int)__reader.GetToken().GetLong();
                        break;
                    case "totalPower": 
                        data.totalPower = (int)__reader.GetToken().GetLong();
                        break;
                        
                    default:
                        // The value token of an unknown key is not read here; the reader is passed
                        // on in that state together with the type name and the key.
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGachaBannerData" , token.GetString(), __reader);
                        break;
                }
            }
        }
        static System.Collections.Generic.Dictionary<string, int> s__SimJsonGachaBannerData_hashmap = null;
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGachaBannerData __data)
        {
            // Every field is written, zeros included, in declaration order.
            var result = DRAROTEC.SysJsonData.CreateDictionary();
            result["rarity"] = __data.rarity;
            result["bgId"] = __data.bgId;
            result["monsterId"] = __data.monsterId;
            result["weaponId"] = __data.weaponId;
            result["helmetId"] = __data.helmetId;
            result["armorId"] = __data.armorId;
            result["gauntletId"] = __data.gauntletId;
            result["hp"] = __data.hp;
            result["power"] = __data.power;
            result["isNew"] = __data.isNew;
            result["totalPower"] = __data.totalPower;
            return result;
        }
    }
}
namespace Simulation
{
    /// <summary>
    /// Capsule record that can hold further capsules through set, forming a tree of any depth.
    /// </summary>
    public class SimJsonGachaCapsuleData
    {
        public bool isNew;
        public bool isOpen;
        public int capsuleColor;
        public int effectRate;
        public int rarity;
        public int id;
        public int num;
        public int level;
        /// <summary>
        /// Starts empty rather than null because SerializeJsonData loops over it directly; a null
        /// here would make that loop throw.
        /// </summary>
        public SimJsonGachaCapsuleData[] @set = new SimJsonGachaCapsuleData[0];
    }
    public class SimJsonGachaCapsuleDataSerializer
    {

        public static string Serialize(SimJsonGachaCapsuleData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }
        /// <summary>
        /// Uses the same token loop as the banner reader, with booleans read through GetBool and a
        /// recursive branch for set.
        /// </summary>
        public static SimJsonGachaCapsuleData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            var data = new SimJsonGachaCapsuleData();
            while (true)
            {
                var token = __reader.GetToken();
                switch (token.type)
                {
                case DRAROTEC.SysJsonToken.Type.ObjectBegin:
                    continue;
                case DRAROTEC.SysJsonToken.Type.ObjectEnd:
                    return data;
                case DRAROTEC.SysJsonToken.Type.End:
                    return data;
                }


                switch (token.GetString())
                {
                    case "isNew": 
                        data.isNew = (__reader.GetToken().GetBool());
                        break;
                    case "isOpen": 
                        data.isOpen = (__reader.GetToken().GetBool());
                        break;
                    // Each occurrence of the set key replaces the whole array, so earlier contents
                    // are discarded.
                    case "set":
                    {
                        var __array = new System.Collections.Generic.List<SimJsonGachaCapsuleData>();
                        while (true)
                        {
                            // For each element, the token consumed here is that element's opening
                            // brace. The recursive call then reads the element's keys and its
                            // closing brace.
                            var elementToken = __reader.GetToken();
                            switch (elementToken.type)
                            {
                                case DRAROTEC.SysJsonToken.Type.ArrayBegin:
                                    continue;
                                case DRAROTEC.SysJsonToken.Type.ArrayEnd:
                                    break;
                                case DRAROTEC.SysJsonToken.Type.End:
                                    break;
                                default:
                                    // Example: for [{...},{...}] the loop skips ArrayBegin,
                                    // consumes the first ObjectBegin and recurses, consumes the
                                    // second ObjectBegin and recurses, then stops on ArrayEnd,
                                    // giving two capsules.
                                    __array.Add(DeserializeJsonReader(__reader));
                                    continue;
                            }
                            // Reached only from ArrayEnd or End, because ArrayBegin and elements
                            // continue; the break inside the switch does not leave the loop by
                            // itself.
                            break;
                        }
                        // An empty array [] yields a zero-length array, not null.
                        data.set = __array.ToArray();
                        break;
                    }
                    case "capsuleColor": 
                        data.capsuleColor = (int)__reader.GetToken().GetLong();
                        break;
                    case "effectRate": 
                        data.effectRate = (int)__reader.GetToken().GetLong();
                        break;
                    case "rarity": 
                        data.rarity = (int)__reader.GetToken().GetLong();
                        break;
                    case "id": 
                        data.id = (int)__reader.GetToken().GetLong();
                        break;
                    case "num": 
                        data.num = (int)__reader.GetToken().GetLong();
                        break;
                    case "level": 
                        data.level = (int)__reader.GetToken().GetLong();
                        break;
                        
                    default:
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGachaCapsuleData" , token.GetString(), __reader);
                        break;
                }
            }
        }
        static System.Collections.Generic.Dictionary<string, int> s__SimJsonGachaCapsuleData_hashmap = null;
        /// <summary>
        /// Writes nested capsules by calling SerializeJsonData for each one. The set key is created only by
        /// Add, so it may be left out when set is empty.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGachaCapsuleData __data)
        {
            var result = DRAROTEC.SysJsonData.CreateDictionary();
            result["isNew"] = __data.isNew;
            result["isOpen"] = __data.isOpen;
            foreach (var __element in __data.@set)
            {
                result["set"].Add(SerializeJsonData(__element));
            }
            result["capsuleColor"] = __data.capsuleColor;
            result["effectRate"] = __data.effectRate;
            result["rarity"] = __data.rarity;
            result["id"] = __data.id;
            result["num"] = __data.num;
            result["level"] = __data.level;
            return result;
        }
    }
}
namespace Simulation
{
    /// <summary>
    /// Gacha definition combining draw costs, free draws, box state and display text, with banners
    /// held as SimJsonGachaBannerData records.
    /// </summary>
    public class SimJsonGachaData
    {
        public int gachaId;
        public int gachaType;
        public int bannerId;
        public int isNew;
        public bool isSingle;
        public int singleItemId;
        public int singleItemNum;
        public bool isMulti;
        public bool paidOnly;
        public int multiItemId;
        public int multiItemNum;
        public int multiNum;
        public bool multiStar;
        public bool isRateUp;
        public int sky;
        public int body;
        public int head;
        public bool isFree;
        public int freeTime;
        public int freeNum;
        public bool forceMulti;
        public bool discountSingle;
        public bool discountMulti;
        public bool showLineup;

        /// <summary>
        /// A second multi-draw option parallel to isMulti and its fields; its discountMultiNum2 and
        /// rewardMulti2 strings appear further down.
        /// </summary>
        public bool isMulti2;
        public int multiItemId2;
        public int multiItemNum2;
        public int multiNum2;
        public bool discountMulti2;

        public bool isBox;
        public bool isBoxResetable;
        public int itemNumInBox;
        public int nowBoxStep;
        
        public SimJsonGachaBannerData[] bannerData = new SimJsonGachaBannerData[0];
        public string limit = string.Empty;
        public SimJsonGachaFeatureData[] feature = new SimJsonGachaFeatureData[0];
        public float[] rate = new float[0];
        public float[] rateUp = new float[0];

        public string title = string.Empty;
        public string advertise = string.Empty;
        /// <summary>
        /// Discount amounts and rewards are held as strings, not numbers.
        /// </summary>
        public string discountSingleNum = string.Empty;
        public string discountMultiNum = string.Empty;
        public string rewardSingle = string.Empty;
        public string rewardMulti = string.Empty;
        public string url = string.Empty;

        public string discountMultiNum2 = string.Empty;
        public string rewardMulti2 = string.Empty;

        /// <summary>
        /// The only field with a true default, so a new instance allows retry until the field is
        /// changed.
        /// </summary>
        public bool canRetry = true;
    }
}
