/*
 * Converts SimJsonGuildShrineBuilding objects to and from JSON using a fixed set of thirteen keys.
 * DeserializeJsonReader pulls tokens from a SysJsonReader and fills a new object key by key.
 * SerializeJsonData builds a SysJsonData dictionary with the same keys, and Serialize renders that
 * dictionary as text. SimJsonGuildShrineDataSerializer calls both methods for each element of its
 * building array, so reading shares one token stream with that caller.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonGuildShrineBuildingSerializer
    {
        private static Dictionary<string, int> fieldIndex;
        /// <summary>
        /// Builds the dictionary first and renders it with ToString(true, true), so the text
        /// carries exactly the keys SerializeJsonData writes.
        /// </summary>
        public static string Serialize(SimJsonGuildShrineBuilding __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }
        
        /// <summary>
        /// Reads one object. Keys may come in any order, a key absent from the input leaves that
        /// field as the new object had it, and a repeated key ends up with its last value.
        /// </summary>
        public static SimJsonGuildShrineBuilding DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGuildShrineBuilding obj = new SimJsonGuildShrineBuilding();
            for(;;)
            {
                SysJsonToken token = __reader.GetToken();
                // An opening brace is skipped, so the reader may sit either before it or just
                // after it. ObjectEnd or EOF ends the loop and returns whatever has been filled so
                // far.
                if( token.type == SysJsonToken.Type.ObjectBegin ) continue;
                if( token.type == SysJsonToken.Type.ObjectEnd ) break;
                if( token.type == SysJsonToken.Type.EOF ) break;
                
                // Each known key is followed by exactly one value token, which the case reads with
                // a second GetToken call.
                switch(token.GetString())
                {
                    case "fire":
                    {
                        // Numbers arrive as long and are narrowed to int by the cast. Every int
                        // field below follows the same pattern.
                        obj.fire = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    
                    case "category":
                    {
                        obj.category = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    
                    case "name":
                    {
                        obj.name = __reader.GetToken().GetString();
                        break;
                    }
                    
                    case "level":
                    {
                        obj.level = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    
                    case "locked":
                    {
                        obj.locked = __reader.GetToken().GetBool();
                        break;
                    }
                    
                    case "unlockLevel":
                    {
                        obj.unlockLevel = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    
                    case "exp":
                    {
                        obj.exp = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    
                    case "expNext":
                    {
                        obj.expNext = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    
                    case "affectValue":
                    {
                        obj.affectValue = __reader.GetToken().GetString();
                        break;
                    }
                    
                    case "affect":
                    {
                        obj.affect = __reader.GetToken().GetString();
                        break;
                    }
                    
                    case "affectGuildValue":
                    {
                        obj.affectGuildValue = __reader.GetToken().GetString();
                        break;
                    }
                    
                    case "affectGuild":
                    {
                        obj.affectGuild = __reader.GetToken().GetString();
                        break;
                    }
                    
                    case "detail":
                    {
                        obj.detail = __reader.GetToken().GetString();
                        break;
                    }
                    
                    default:
                    {
                        // Any other key is handed to SysJsonUtil.CheckOptionParams along with the
                        // type name and the reader, which still holds that key's value.
                        SysJsonUtil.CheckOptionParams("SimJsonGuildShrineBuilding", token.GetString(), __reader);
                        break;
                    }
                }
            }
            
            return obj;
        }
        
        public static SysJsonData SerializeJsonData(SimJsonGuildShrineBuilding __data)
        {
            // Each field is converted by an explicit SysJsonData cast. The keys match the ones
            // DeserializeJsonReader looks for, so renaming a key on one side means renaming it on
            // the other.
            SysJsonData obj = SysJsonData.CreateDictionary();
            obj["fire"] = (SysJsonData)__data.fire;
            obj["category"] = (SysJsonData)__data.category;
            obj["name"] = (SysJsonData)__data.name;
            obj["level"] = (SysJsonData)__data.level;
            obj["locked"] = (SysJsonData)__data.locked;
            obj["unlockLevel"] = (SysJsonData)__data.unlockLevel;
            obj["exp"] = (SysJsonData)__data.exp;
            obj["expNext"] = (SysJsonData)__data.expNext;
            obj["affectValue"] = (SysJsonData)__data.affectValue;
            obj["affect"] = (SysJsonData)__data.affect;
            obj["affectGuildValue"] = (SysJsonData)__data.affectGuildValue;
            obj["affectGuild"] = (SysJsonData)__data.affectGuild;
            obj["detail"] = (SysJsonData)__data.detail;
            return obj;
        }
    }
}
