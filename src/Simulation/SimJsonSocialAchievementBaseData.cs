/*
 * Defines a record for one social achievement, holding a numeric id, a name and two
 * platform-specific achievement ids, and converts it to and from JSON. Reading walks tokens from a
 * SysJsonReader and fills a fresh object field by field. Writing builds a SysJsonData dictionary
 * with one entry per field, which Serialize then renders as text.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimJsonSocialAchievementBaseData
    {
        public int uniq_id = 0;
        public string name = string.Empty;
        public string game_center_id = string.Empty;
        public string googleplay_games_id = string.Empty;
    }

    public class SimJsonSocialAchievementBaseDataSerializer
    {
        public static string Serialize(SimJsonSocialAchievementBaseData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Keys may arrive in any order, and a missing key leaves its field at the initializer
        /// value, so an empty object yields uniq_id 0 and empty strings. ObjectBegin is skipped,
        /// and either ObjectEnd or the reader's End stops the loop, so a nested call returns right
        /// after its own closing brace.
        /// </summary>
        public static SimJsonSocialAchievementBaseData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonSocialAchievementBaseData ret = new SimJsonSocialAchievementBaseData();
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
                    case "uniq_id":
                    	// The value token is read as a long and cast to int, so a number outside
                    	// int range does not come back unchanged.
                    	ret.uniq_id = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "name":
                    	ret.name = __reader.GetToken().GetString();
                        break;
                    
                    case "game_center_id":
                    	ret.game_center_id = __reader.GetToken().GetString();
                        break;
                    
                    case "googleplay_games_id":
                    	ret.googleplay_games_id = __reader.GetToken().GetString();
                        break;
                    
                    default:
                        // Unrecognised keys are passed to SysJsonUtil.CheckOptionParams with this
                        // type's name and the reader, instead of being assigned here.
                        SysJsonUtil.CheckOptionParams("SimJsonSocialAchievementBaseData", __token.GetString(), __reader);
                        break;
                }
            }
            return ret;
        }

        public static SysJsonData SerializeJsonData(SimJsonSocialAchievementBaseData __data)
        {
            SysJsonData ret = SysJsonData.CreateDictionary();
            {
                // The int is widened to long, the same width the reader hands back through
                // GetLong.
                ret["uniq_id"] = (SysJsonData) (long) __data.uniq_id;
            }
            
            {
                ret["name"] = (SysJsonData) __data.name;
            }
            
            {
                ret["game_center_id"] = (SysJsonData) __data.game_center_id;
            }
            
            {
                ret["googleplay_games_id"] = (SysJsonData) __data.googleplay_games_id;
            }
            
            return ret;
        }
    }
}
