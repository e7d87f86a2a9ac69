/*
 * Converts the monster action parameter record to and from the DRAROTEC JSON tree and token
 * stream. Reading walks tokens from a SysJsonReader. Each key token picks a switch case that pulls
 * the next token as its value, and arrays are gathered into lists and then made into arrays. Hit
 * info objects are read by the hit info serializer on the same reader, so the stream position
 * stays shared between the two. Writing builds a dictionary node key by key, widening ints to long
 * and floats to double, and Serialize renders that node as text. Keys the reader does not know go
 * to SysJsonUtil.CheckOptionParams.
 */
namespace Simulation
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// All members are static and the class has no fields, so each call works only on its arguments
    /// and the reader it is given.
    /// </summary>
    public class SimJsonMonsterActionParamDataSerializer
    {
        /// <summary>
        /// Builds the node tree with SerializeJsonData and renders it with SysJsonData.ToString,
        /// passing true for both flags; the layout of the text comes from that method.
        /// </summary>
        public static string Serialize(SimJsonMonsterActionParamData __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Consumes tokens from the reader's current position up to this object's end token or the
        /// end of input, so on return the reader sits just past this object and a caller can go on
        /// to the next sibling. Keys may come in any order, and a repeated key overwrites the
        /// earlier value.
        /// </summary>
        public static SimJsonMonsterActionParamData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            // Starts from a new instance, so any key missing from the input leaves its field with
            // the value the constructor gave it.
            SimJsonMonsterActionParamData __data = new SimJsonMonsterActionParamData();
            // Each pass reads one token, and a key token's case then reads the value as well, so
            // one pass handles a whole key and value pair.
            while (true)
            {
                DRAROTEC.SysJsonToken __jsonToken = __reader.GetToken();
                // An object begin token is skipped, not required. This lets the method run both
                // when the caller has already consumed the opening brace, as the array loops in
                // this document do, and when it has not.
                if (__jsonToken.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
                {
                    continue;
                }
                // Nested objects are read by their own calls, so the first end token reaching this
                // loop closes this object.
                if (__jsonToken.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
                {
                    break;
                }
                // Running out of input stops the loop without an error, so truncated text yields a
                // partly filled object.
                if (__jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                {
                    break;
                }
                // Any token that gets this far is taken as a key, so its value must be the very
                // next token, which each case reads itself.
                string __key = __jsonToken.GetString();
                // A switch on a string compares exactly and case-sensitively, so a key such as
                // "ActionType" falls to the default case.
                switch (__key)
                {
                    case "actionType":
                    {
                        // The value arrives as a long and is narrowed with an int cast; in the
                        // default unchecked context a value such as 4294967297 becomes 1.
                        __data.actionType = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "actionFunc":
                    {
                        __data.actionFunc = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "name":
                    {
                        // The string is taken as the token gives it, with no trimming and no check
                        // for empty text.
                        __data.name = __reader.GetToken().GetString();
                        break;
                    }
                    case "effectName":
                    {
                        __data.effectName = __reader.GetToken().GetString();
                        break;
                    }
                    case "speed":
                    {
                        // Numbers for float fields are read as double and then narrowed, so 0.1 is
                        // stored as the nearest float, about 0.100000001.
                        __data.speed = (float)(__reader.GetToken().GetDouble());
                        break;
                    }
                    case "loopCount":
                    {
                        __data.loopCount = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "loopCountC":
                    {
                        __data.loopCountC = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "timeScale":
                    {
                        __data.timeScale = (float)(__reader.GetToken().GetDouble());
                        break;
                    }
                    case "loopTimeScale":
                    {
                        __data.loopTimeScale = (float)(__reader.GetToken().GetDouble());
                        break;
                    }
                    case "permission":
                    {
                        __data.permission = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "startFrameA":
                    {
                        // Frame values are plain ints; nothing here checks that a start frame
                        // comes at or before its end frame.
                        __data.startFrameA = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "endFrameA":
                    {
                        __data.endFrameA = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "startFrameB":
                    {
                        __data.startFrameB = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "endFrameB":
                    {
                        __data.endFrameB = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "startFrameC":
                    {
                        __data.startFrameC = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "endFrameC":
                    {
                        __data.endFrameC = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "startFrameD":
                    {
                        __data.startFrameD = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "endFrameD":
                    {
                        __data.endFrameD = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "weakPoint":
                    {
                        __data.weakPoint = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "reactionDamageRate":
                    {
                        __data.reactionDamageRate = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "changeState":
                    {
                        __data.changeState = __reader.GetToken().GetString();
                        break;
                    }
                    case "reaction":
                    {
                        __data.reaction = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "trapAffect":
                    {
                        __data.trapAffect = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "affectTarget":
                    {
                        __data.affectTarget = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "shrinkRate":
                    {
                        __data.shrinkRate = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "counterAction":
                    {
                        __data.counterAction = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "startPos":
                    {
                        __data.startPos = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "flipPosA":
                    {
                        // Elements go into a list first because the count is not known until the
                        // array end token arrives. The finished array replaces whatever the field
                        // held, and an empty JSON array gives a zero-length array.
                        List<int> __list = new List<int>();
                        while (true)
                        {
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            // The opening bracket is the first token after the key and is skipped,
                            // so the loop only has to recognise elements and the end.
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            // If the input ends inside the array, the elements read so far are
                            // kept.
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            // Each element token is itself the value and is narrowed from long to
                            // int like the single fields; [3, 5] becomes an int array of length 2
                            // holding 3 and 5.
                            __list.Add((int)jsonToken.GetLong());
                        }
                        // ToArray copies the list into a new array sized to the element count.
                        __data.flipPosA = __list.ToArray();
                        break;
                    }
                    case "flipPosB":
                    {
                        // Uses the same pattern as flipPosA, reading into its own list, so the
                        // four position arrays never share storage.
                        List<int> __list = new List<int>();
                        while (true)
                        {
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            __list.Add((int)jsonToken.GetLong());
                        }
                        __data.flipPosB = __list.ToArray();
                        break;
                    }
                    case "flipPosC":
                    {
                        List<int> __list = new List<int>();
                        while (true)
                        {
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            __list.Add((int)jsonToken.GetLong());
                        }
                        __data.flipPosC = __list.ToArray();
                        break;
                    }
                    case "flipPosD":
                    {
                        List<int> __list = new List<int>();
                        while (true)
                        {
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            __list.Add((int)jsonToken.GetLong());
                        }
                        __data.flipPosD = __list.ToArray();
                        break;
                    }
                    case "startDamage":
                    {
                        __data.startDamage = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "flipDamageA":
                    {
                        // The damage arrays use the same reader pattern as the position arrays;
                        // nothing here checks that flipDamageA has as many entries as flipPosA.
                        List<int> __list = new List<int>();
                        while (true)
                        {
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            __list.Add((int)jsonToken.GetLong());
                        }
                        __data.flipDamageA = __list.ToArray();
                        break;
                    }
                    case "flipDamageB":
                    {
                        List<int> __list = new List<int>();
                        while (true)
                        {
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            __list.Add((int)jsonToken.GetLong());
                        }
                        __data.flipDamageB = __list.ToArray();
                        break;
                    }
                    case "flipDamageC":
                    {
                        List<int> __list = new List<int>();
                        while (true)
                        {
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            __list.Add((int)jsonToken.GetLong());
                        }
                        __data.flipDamageC = __list.ToArray();
                        break;
                    }
                    case "flipDamageD":
                    {
                        List<int> __list = new List<int>();
                        while (true)
                        {
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            __list.Add((int)jsonToken.GetLong());
                        }
                        __data.flipDamageD = __list.ToArray();
                        break;
                    }
                    case "condGuard":
                    {
                        __data.condGuard = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "thenState":
                    {
                        __data.thenState = __reader.GetToken().GetString();
                        break;
                    }
                    case "thenAction":
                    {
                        __data.thenAction = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "extraParam1":
                    {
                        __data.extraParam1 = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "extraParam2":
                    {
                        __data.extraParam2 = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "extraParam3":
                    {
                        __data.extraParam3 = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "extraParam4":
                    {
                        __data.extraParam4 = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "extraParam5":
                    {
                        __data.extraParam5 = (int)__reader.GetToken().GetLong();
                        break;
                    }
                    case "hitInfos":
                    {
                        // Hit infos are objects, so each element is built by
                        // SimJsonMonsterAttackHitInfoSerializer reading from this same reader,
                        // which moves the reader past that element.
                        List<SimJsonMonsterAttackHitInfo> __list = new List<SimJsonMonsterAttackHitInfo>();
                        while (true)
                        {
                            // For an object element this token is its opening brace. It is
                            // consumed here, and the nested reader copes because it only skips an
                            // object begin and never needs one.
                            DRAROTEC.SysJsonToken jsonToken = __reader.GetToken();
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
                            {
                                continue;
                            }
                            // The array end is checked only after each nested call returns,
                            // because that call stops at the element's own object end.
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
                            {
                                break;
                            }
                            if (jsonToken.type == DRAROTEC.SysJsonToken.Type.EOF)
                            {
                                break;
                            }
                            __list.Add(SimJsonMonsterAttackHitInfoSerializer.DeserializeJsonReader(__reader));
                        }
                        // An empty array gives a zero-length array, not null.
                        __data.hitInfos = __list.ToArray();
                        break;
                    }
                    default:
                    {
                        // A key with no case is passed to CheckOptionParams together with the type
                        // name and the reader, and that method decides what becomes of the value
                        // token after it. A new key therefore needs its own case here to reach a
                        // field.
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterActionParamData", __jsonToken.GetString(), __reader);
                        break;
                    }
                }
            }
            // Returns the object even when the loop ended at the end of input.
            return __data;
        }

        /// <summary>
        /// Builds a dictionary node holding every field under the same key names the reader
        /// matches, so output from here can be read back by DeserializeJsonReader.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterActionParamData __data)
        {
            DRAROTEC.SysJsonData __node = DRAROTEC.SysJsonData.CreateDictionary();
            // Widening an int to long before the SysJsonData conversion loses no digits, and the
            // reader narrows it back with GetLong and an int cast.
            __node["actionType"] = (DRAROTEC.SysJsonData)(long)__data.actionType;
            __node["actionFunc"] = (DRAROTEC.SysJsonData)(long)__data.actionFunc;
            // String fields go through the conversion unchanged; what a null string turns into is
            // decided by SysJsonData.
            __node["name"] = (DRAROTEC.SysJsonData)(__data.name);
            __node["effectName"] = (DRAROTEC.SysJsonData)(__data.effectName);
            // The float is widened to double. Every float is exactly representable as a double, so
            // narrowing on read gives back the same float as long as the text keeps all its
            // digits.
            __node["speed"] = (DRAROTEC.SysJsonData)(double)__data.speed;
            __node["loopCount"] = (DRAROTEC.SysJsonData)(long)__data.loopCount;
            __node["loopCountC"] = (DRAROTEC.SysJsonData)(long)__data.loopCountC;
            __node["timeScale"] = (DRAROTEC.SysJsonData)(double)__data.timeScale;
            __node["loopTimeScale"] = (DRAROTEC.SysJsonData)(double)__data.loopTimeScale;
            __node["permission"] = (DRAROTEC.SysJsonData)(long)__data.permission;
            __node["startFrameA"] = (DRAROTEC.SysJsonData)(long)__data.startFrameA;
            __node["endFrameA"] = (DRAROTEC.SysJsonData)(long)__data.endFrameA;
            __node["startFrameB"] = (DRAROTEC.SysJsonData)(long)__data.startFrameB;
            __node["endFrameB"] = (DRAROTEC.SysJsonData)(long)__data.endFrameB;
            __node["startFrameC"] = (DRAROTEC.SysJsonData)(long)__data.startFrameC;
            __node["endFrameC"] = (DRAROTEC.SysJsonData)(long)__data.endFrameC;
            __node["startFrameD"] = (DRAROTEC.SysJsonData)(long)__data.startFrameD;
            __node["endFrameD"] = (DRAROTEC.SysJsonData)(long)__data.endFrameD;
            __node["weakPoint"] = (DRAROTEC.SysJsonData)(long)__data.weakPoint;
            __node["reactionDamageRate"] = (DRAROTEC.SysJsonData)(long)__data.reactionDamageRate;
            __node["changeState"] = (DRAROTEC.SysJsonData)(__data.changeState);
            __node["reaction"] = (DRAROTEC.SysJsonData)(long)__data.reaction;
            __node["trapAffect"] = (DRAROTEC.SysJsonData)(long)__data.trapAffect;
            __node["affectTarget"] = (DRAROTEC.SysJsonData)(long)__data.affectTarget;
            __node["shrinkRate"] = (DRAROTEC.SysJsonData)(long)__data.shrinkRate;
            __node["counterAction"] = (DRAROTEC.SysJsonData)(long)__data.counterAction;
            __node["startPos"] = (DRAROTEC.SysJsonData)(long)__data.startPos;
            // Arrays are written one element at a time through Add on the node under the key. Each
            // array field must be non-null here, because foreach over a null array throws
            // NullReferenceException.
            foreach (int var in __data.flipPosA)
            {
                // Each element is widened to long, so [3, 5] is appended as two long nodes in the
                // same order.
                __node["flipPosA"].Add((DRAROTEC.SysJsonData)(long)var);
            }
            foreach (int var in __data.flipPosB)
            {
                __node["flipPosB"].Add((DRAROTEC.SysJsonData)(long)var);
            }
            foreach (int var in __data.flipPosC)
            {
                __node["flipPosC"].Add((DRAROTEC.SysJsonData)(long)var);
            }
            foreach (int var in __data.flipPosD)
            {
                __node["flipPosD"].Add((DRAROTEC.SysJsonData)(long)var);
            }
            __node["startDamage"] = (DRAROTEC.SysJsonData)(long)__data.startDamage;
            // Elements are appended in index order, so index i of flipDamageA is still index i
            // after a write and a read.
            foreach (int var in __data.flipDamageA)
            {
                __node["flipDamageA"].Add((DRAROTEC.SysJsonData)(long)var);
            }
            foreach (int var in __data.flipDamageB)
            {
                __node["flipDamageB"].Add((DRAROTEC.SysJsonData)(long)var);
            }
            foreach (int var in __data.flipDamageC)
            {
                __node["flipDamageC"].Add((DRAROTEC.SysJsonData)(long)var);
            }
            foreach (int var in __data.flipDamageD)
            {
                __node["flipDamageD"].Add((DRAROTEC.SysJsonData)(long)var);
            }
            __node["condGuard"] = (DRAROTEC.SysJsonData)(long)__data.condGuard;
            __node["thenState"] = (DRAROTEC.SysJsonData)(__data.thenState);
            __node["thenAction"] = (DRAROTEC.SysJsonData)(long)__data.thenAction;
            __node["extraParam1"] = (DRAROTEC.SysJsonData)(long)__data.extraParam1;
            __node["extraParam2"] = (DRAROTEC.SysJsonData)(long)__data.extraParam2;
            __node["extraParam3"] = (DRAROTEC.SysJsonData)(long)__data.extraParam3;
            __node["extraParam4"] = (DRAROTEC.SysJsonData)(long)__data.extraParam4;
            __node["extraParam5"] = (DRAROTEC.SysJsonData)(long)__data.extraParam5;
            // Each hit info is added as a nested node built by its own serializer, matching the
            // object form the reader expects.
            foreach (SimJsonMonsterAttackHitInfo var in __data.hitInfos)
            {
                __node["hitInfos"].Add(SimJsonMonsterAttackHitInfoSerializer.SerializeJsonData(var));
            }
            // Returns the filled node to the caller, which can render it or nest it inside a
            // parent node.
            return __node;
        }
    }
}
