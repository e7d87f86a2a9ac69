/*
 * Converts SimJsonGuildShrineData to and from JSON. Its three scalar keys are read and written
 * directly, and each entry of the building array is handed to
 * SimJsonGuildShrineBuildingSerializer. Deserialization walks one token stream shared with that
 * serializer, so each nested call has to consume exactly one building object.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonGuildShrineDataSerializer
    {
        private static Dictionary<string, int> fieldIndex;
        public static string Serialize(SimJsonGuildShrineData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }
        
        /// <summary>
        /// Unknown keys, missing keys and key order are handled as in the building serializer. If
        /// the building key is absent, the field keeps its empty array.
        /// </summary>
        public static SimJsonGuildShrineData DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGuildShrineData obj = new SimJsonGuildShrineData();
            for(;;)
            {
                SysJsonToken token = __reader.GetToken();
                if( token.type == SysJsonToken.Type.ObjectBegin ) continue;
                if( token.type == SysJsonToken.Type.ObjectEnd ) break;
                if( token.type == SysJsonToken.Type.EOF ) break;
                
                switch(token.GetString())
                {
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
                    
                    case "building":
                    {
                        // Elements are collected in a list because their count is only known at
                        // ArrayEnd, and are then copied into the array.
                        List<SimJsonGuildShrineBuilding> buildings = new List<SimJsonGuildShrineBuilding>();
                        for(;;)
                        {
                            SysJsonToken elementToken = __reader.GetToken();
                            // ArrayBegin is skipped. Any other token, normally the ObjectBegin of
                            // an element, starts one building read, which then consumes tokens
                            // through that element's ObjectEnd. EOF stops the loop and keeps the
                            // elements read so far.
                            if( elementToken.type == SysJsonToken.Type.ArrayBegin ) continue;
                            if( elementToken.type == SysJsonToken.Type.ArrayEnd ) break;
                            if( elementToken.type == SysJsonToken.Type.EOF ) break;
                            buildings.Add(SimJsonGuildShrineBuildingSerializer.DeserializeJsonReader(__reader));
                        }
                        
                        obj.building = buildings.ToArray();
                        break;
                    }
                    
                    default:
                    {
                        SysJsonUtil.CheckOptionParams("SimJsonGuildShrineData", token.GetString(), __reader);
                        break;
                    }
                }
            }
            
            return obj;
        }
        
        public static SysJsonData SerializeJsonData(SimJsonGuildShrineData __data)
        {
            SysJsonData obj = SysJsonData.CreateDictionary();
            obj["level"] = (SysJsonData)__data.level;
            obj["locked"] = (SysJsonData)__data.locked;
            obj["unlockLevel"] = (SysJsonData)__data.unlockLevel;
            // Each building is appended under the building key as a nested dictionary, in array
            // order. An empty array appends nothing.
            foreach(var data in __data.building)
            {
                obj["building"].Add(SimJsonGuildShrineBuildingSerializer.SerializeJsonData(data));
            }
            
            return obj;
        }
    }
}
