/*
 * Converts SimJsonGvGBattleDetail to and from JSON under the keys res, msg and stat, using the
 * same token loop as the other SimJson serializers.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimJsonGvGBattleDetailSerializer
    {
        private static Dictionary<string, int> fieldIndex;
        public static string Serialize(SimJsonGvGBattleDetail __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }
        
        /// <summary>
        /// Keys may arrive in any order. A missing key keeps its default of zero or an empty
        /// string, and reading stops at ObjectEnd or EOF.
        /// </summary>
        public static SimJsonGvGBattleDetail DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonGvGBattleDetail obj = new SimJsonGvGBattleDetail();
            for(;;)
            {
                SysJsonToken token = __reader.GetToken();
                if( token.type == SysJsonToken.Type.ObjectBegin ) continue;
                if( token.type == SysJsonToken.Type.ObjectEnd ) break;
                if( token.type == SysJsonToken.Type.EOF ) break;
                
                switch(token.GetString())
                {
                    case "res":
                    {
                        // res and stat are read as long and narrowed to int by the cast.
                        obj.res = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    
                    case "msg":
                    {
                        obj.msg = __reader.GetToken().GetString();
                        break;
                    }
                    
                    case "stat":
                    {
                        obj.stat = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    
                    default:
                    {
                        // Keys other than res, msg and stat go to SysJsonUtil.CheckOptionParams
                        // together with this type's name.
                        SysJsonUtil.CheckOptionParams("SimJsonGvGBattleDetail", token.GetString(), __reader);
                        break;
                    }
                }
            }
            
            return obj;
        }
        
        public static SysJsonData SerializeJsonData(SimJsonGvGBattleDetail __data)
        {
            // Writes the same three keys that DeserializeJsonReader reads, so output from this
            // method can be read back by it.
            SysJsonData obj = SysJsonData.CreateDictionary();
            obj["res"] = (SysJsonData)__data.res;
            obj["msg"] = (SysJsonData)__data.msg;
            obj["stat"] = (SysJsonData)__data.stat;
            return obj;
        }
    }
}
