/*
 * Holds a record describing a soul, mostly integer fields plus name and text strings, and converts
 * it between objects and JSON. The reader loop fills a new record from key/value token pairs in
 * whatever order they arrive. The writer emits every field into a SysJsonData dictionary, which
 * Serialize renders as text.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimJsonSoulBaseData
    {
        public int id = 0;
        public int texid = 0;
        public string name = string.Empty;
        public int type = 0;
        public int rarity = 0;
        public string text = string.Empty;
        public int classis = 0;
        public int monsterId = 0;
        public int price = 0;
        public int special = 0;
    }

    public class SimJsonSoulBaseDataSerializer
    {
        public static string Serialize(SimJsonSoulBaseData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Each pass takes one token: object-begin is ignored, object-end or end of input finishes,
        /// and anything else is treated as a key whose value is the very next token. Fields absent
        /// from the input keep their defaults. For example, input {"id":5} gives id 5, an empty
        /// name and text, and 0 in every other number.
        /// </summary>
        public static SimJsonSoulBaseData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonSoulBaseData ret = new SimJsonSoulBaseData();
            while(true){
                SysJsonToken __token = __reader.GetToken();
                if(__token.type == SysJsonToken.Type.ObjectBegin){
                }
                else if(__token.type == SysJsonToken.Type.ObjectEnd){
                    break;
                }
                else if(__token.type == SysJsonToken.Type.End){
                    break;
                }                
                else
                switch(__token.GetString()){
                    case "id":
                    	// Every numeric field is read the same way: the value is fetched as a long
                    	// and cast down to int, so out-of-range numbers do not survive intact.
                    	ret.id = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "texid":
                    	ret.texid = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "type":
                    	ret.type = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "name":
                    	ret.name = __reader.GetToken().GetString();
                        break;
                    
                    case "rarity":
                    	ret.rarity = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "text":
                    	ret.text = __reader.GetToken().GetString();
                        break;
                    
                    case "classis":
                    	ret.classis = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "monsterId":
                    	ret.monsterId = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "price":
                    	ret.price = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "special":
                    	ret.special = (int) __reader.GetToken().GetLong();
                        break;
                    
                    default:
                        // Any key not matched above goes to SysJsonUtil.CheckOptionParams together
                        // with this type's name, rather than being stored on the record.
                        SysJsonUtil.CheckOptionParams("SimJsonSoulBaseData", __token.GetString(), __reader);
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes all ten fields unconditionally, so default values still appear in the output. The
        /// key order here differs from the reading switch, which does not matter because reading
        /// matches keys by name.
        /// </summary>
        public static SysJsonData SerializeJsonData(SimJsonSoulBaseData __data)
        {
            SysJsonData ret = SysJsonData.CreateDictionary();
            {
                ret["id"] = (SysJsonData) (long) __data.id;
            }
            
            {
                ret["texid"] = (SysJsonData) (long) __data.texid;
            }
            
            {
                ret["type"] = (SysJsonData) (long) __data.type;
            }
            
            {
                ret["name"] = (SysJsonData) __data.name;
            }
            
            {
                ret["rarity"] = (SysJsonData) (long) __data.rarity;
            }
            
            {
                ret["text"] = (SysJsonData) __data.text;
            }
            
            {
                ret["classis"] = (SysJsonData) (long) __data.classis;
            }
            
            {
                ret["monsterId"] = (SysJsonData) (long) __data.monsterId;
            }
            
            {
                ret["price"] = (SysJsonData) (long) __data.price;
            }
            
            {
                ret["special"] = (SysJsonData) (long) __data.special;
            }
            
            return ret;
        }
    }
}
