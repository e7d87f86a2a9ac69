/*
 * Converts one SimJsonLevelBaseData object to JSON and back, using the SysJsonData tree for
 * writing and the SysJsonReader token stream for reading. Writing goes through SerializeJsonData,
 * which fills a dictionary node field by field and hands each SimJsonLevelCalcData element to
 * SimJsonLevelCalcDataSerializer; Serialize only renders that finished tree as text. Reading is
 * one pull loop over reader tokens that matches each key string to a field, gathers array values
 * into a temporary List and stores them with ToArray, and passes each element of the five
 * calculation-data arrays to the nested serializer's reader method. Both directions spell the same
 * literal key strings, so a key renamed in one method must be renamed in the other or its value no
 * longer reaches its field on a round trip. Keys the reader does not recognise are handed to
 * SysJsonUtil.CheckOptionParams.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
/// <summary>
/// SimJsonLevelBaseData Serializer
/// </summary>
public class SimJsonLevelBaseDataSerializer
{
  static Dictionary<string,int>  bow;

  /// <summary>
  /// Serialize JSON from SimJsonLevelBaseData
  /// </summary>
  /// <param name="__data">Data object to serialize</param>
  /// <returns>JSON string</returns>
  public static string Serialize(SimJsonLevelBaseData __data) 
  {
    // The whole dictionary tree is built before any rendering starts. A null array field therefore
    // throws inside SerializeJsonData, and no partial JSON text is ever produced. The two true
    // arguments go to SysJsonData.ToString unchanged, and that method decides the output layout
    // they select.
    return SerializeJsonData(__data).ToString(true, true);
  }

  /// <summary>
  /// Desirialize SimJsonLevelBaseData from JSON
  /// </summary>
  /// <param name="__reader">JSON reader is setted position</param>
  /// <returns>Deserialized SimJsonLevelBaseData object</returns>
  public static SimJsonLevelBaseData DeserializeJsonReader(SysJsonReader __reader)
  {
    // The result starts as a fresh object, and each recognised key overwrites exactly one field.
    // Keys absent from the input leave their field as the constructor set it. A key that appears
    // twice keeps only its last value, because every case builds a new list or reads a new scalar.
    SimJsonLevelBaseData root = new SimJsonLevelBaseData();

    // Outer pull loop: each pass reads one token that is either structural or a key name. The
    // value tokens after a key are consumed inside the matching case. So for the cases written
    // here, control returns to this loop with the reader at the next key or at the closing brace.
    for(;;)
    {
      // The same token is both tested for structure below and, if it passes those tests, used as
      // the key string in the switch.
      SysJsonToken token = __reader.GetToken();
      // The opening brace carries no data and is skipped. Because this test runs on every pass,
      // any ObjectBegin met at this level is also skipped and never starts a nested read. The
      // reader may therefore be handed in either just before or just after the object's opening
      // brace.
      if(token.type == SysJsonToken.Type.ObjectBegin)
      {
        continue;
      }
      else if(token.type == SysJsonToken.Type.ObjectEnd)
      {
        // The first ObjectEnd seen at this level ends reading and returns what has been filled so
        // far. The caller's reader is left just past that closing token and can go on with
        // whatever follows the object.
        break;
      }
      else if(token.type == SysJsonToken.Type.ERROR)
      {
        // A reader error also ends the loop, and no exception is thrown. The caller receives a
        // partly filled object and cannot tell it from a complete one by the return value alone.
        break;
      }
      
      // Every other token is taken as a key name and matched by exact, case-sensitive string
      // comparison. "PlayerLevel" would not match "playerLevel" and would fall to the default
      // branch, like any unknown key.
      switch (token.GetString())
      {
      // Each int-array case follows this shape: read tokens until ArrayEnd, skip ArrayBegin, and
      // convert every other token with GetLong and a cast to int. The input [3, 5, 8] yields
      // ArrayBegin, 3, 5, 8, ArrayEnd and stores the three-element array {3, 5, 8}.
      case "playerLevel":
      {
        // A new list for each occurrence of the key is what makes a repeated key replace, rather
        // than extend, the values read earlier.
        List<int> pValue = new List<int>();
        // The loop has no count limit. Its only exits are ArrayEnd and ERROR, so the stored length
        // comes entirely from the input.
        for(;;)
        {
          // Tokens are read one at a time from the shared reader. Every token taken here is gone
          // for the outer loop, which resumes after this array's closing bracket.
          SysJsonToken subtoken = __reader.GetToken();
          // The opening bracket is the first token after the key and carries no value.
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            // An empty JSON array gives ArrayBegin followed directly by ArrayEnd. The field then
            // becomes a zero-length array, not null.
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            // On a reader error, the items gathered so far are still stored below. Control then
            // returns to the outer loop, which reads one more token and stops only if that token
            // is ObjectEnd or ERROR as well.
            break;
          }
          // The value is read as a 64-bit integer and narrowed with a cast, which in the default
          // unchecked context wraps instead of failing. For example, 4294967301 (2^32 + 5) becomes
          // 5, and 2147483648 becomes -2147483648.
          pValue.Add((int)subtoken.GetLong());
        }
        // ToArray copies the list into an array of exactly the read length. The stored field
        // shares no storage with the temporary list.
        root.playerLevel = pValue.ToArray();
        // This break leaves only the switch. The enclosing for loop then goes on to read the next
        // key.
        break;
      }
      // gearLevel1 to gearLevel7 are seven separate fields, each read like playerLevel. A document
      // that holds only gearLevel1 leaves gearLevel2 to gearLevel7 as the constructor set them.
      case "gearLevel1":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // This assignment runs even when the inner loop ended on ERROR. A truncated gearLevel1
        // array is kept with only its leading items.
        root.gearLevel1 = pValue.ToArray();
        break;
      }
      // Same int-array read. The digit in the key is part of the literal string, so "gearLevel02"
      // or "gearlevel2" would go to the default branch.
      case "gearLevel2":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // Assigning the field replaces any array already held, so an earlier gearLevel2 in the
        // same object is discarded here.
        root.gearLevel2 = pValue.ToArray();
        break;
      }
      // The seven gearLevel cases match independently. Their order in the input does not matter,
      // and gearLevel3 may appear before gearLevel1.
      case "gearLevel3":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.gearLevel3 = pValue.ToArray();
        break;
      }
      // Same int-array read for gearLevel4. Nothing here compares its length with the other
      // gearLevel arrays, so arrays of different lengths are all stored as given.
      case "gearLevel4":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.gearLevel4 = pValue.ToArray();
        break;
      }
      // Same int-array read for gearLevel5. Any value that fits in int comes back unchanged, so 0
      // and negative numbers pass through too.
      case "gearLevel5":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.gearLevel5 = pValue.ToArray();
        break;
      }
      // Same int-array read for gearLevel6, with no check on the range or order of the values.
      case "gearLevel6":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.gearLevel6 = pValue.ToArray();
        break;
      }
      // gearLevel7 is the last gearLevel key. After it, the gearExp keys use the same reading
      // pattern.
      case "gearLevel7":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // Stored as a fresh array on each occurrence, like the other int-array fields.
        root.gearLevel7 = pValue.ToArray();
        break;
      }
      // gearExp1 to gearExp7 are read exactly like the gearLevel arrays. Nothing ties gearExp1 to
      // gearLevel1, so their lengths may differ and both are stored unchanged.
      case "gearExp1":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // An input of [] stores an empty array here rather than leaving the previous or
        // constructor value in place.
        root.gearExp1 = pValue.ToArray();
        break;
      }
      // Same int-array read for gearExp2, including the unchecked narrowing from long to int.
      case "gearExp2":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.gearExp2 = pValue.ToArray();
        break;
      }
      // Same int-array read for gearExp3.
      case "gearExp3":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.gearExp3 = pValue.ToArray();
        break;
      }
      // Same int-array read for gearExp4. A missing key leaves the field as constructed, not
      // empty.
      case "gearExp4":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.gearExp4 = pValue.ToArray();
        break;
      }
      // Same int-array read for gearExp5.
      case "gearExp5":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.gearExp5 = pValue.ToArray();
        break;
      }
      // Same int-array read for gearExp6.
      case "gearExp6":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.gearExp6 = pValue.ToArray();
        break;
      }
      // gearExp7 closes the gearExp group. The next three cases are scalars, not arrays.
      case "gearExp7":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // As in every array case, the items read before an ERROR token are kept in the stored
        // array.
        root.gearExp7 = pValue.ToArray();
        break;
      }
      // Unlike the array cases, no token type is checked here. Whatever single token follows the
      // key is read with GetDouble, and exactly one token is consumed.
      case "powerRate":
      {
        // The double is narrowed to float. For example, 0.1 becomes the nearest float, about
        // 0.100000001490116, and a value such as 1e40 exceeds the float range and becomes positive
        // infinity.
        root.powerRate = (float)__reader.GetToken().GetDouble();
        break;
      }
      // One-token scalar read, like powerRate.
      case "propertyRate":
      {
        // Round trips are exact for these float fields. SerializeJsonData widens the float to
        // double without loss, and narrowing that double here gives back the same float.
        root.propertyRate = (float)__reader.GetToken().GetDouble();
        break;
      }
      // criticalRate is a separate key and field from the critical array read further down.
      // Matching is on the whole string, so neither case is reached by the other key.
      case "criticalRate":
      {
        // Same one-token read and double-to-float narrowing as powerRate.
        root.criticalRate = (float)__reader.GetToken().GetDouble();
        break;
      }
      // The first array-of-objects case. Each element is built by
      // SimJsonLevelCalcDataSerializer.DeserializeJsonReader instead of by a numeric read, and the
      // same shape repeats for critical, hp, attack and defence.
      case "power":
      {
        // The list holds element objects returned by the nested serializer, so each element is a
        // separate SimJsonLevelCalcData instance.
        List<SimJsonLevelCalcData> pValue = new List<SimJsonLevelCalcData>();
        for(;;)
        {
          // Between elements, control comes back here. The next token is either another element's
          // opening token or the array's closing bracket.
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            // For this exit to be reached, each nested call has to return with the reader past its
            // element. Only then is the following token the next element or ArrayEnd.
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            // An error between elements keeps the elements already built. An empty power array is
            // stored if the error comes first.
            break;
          }
          // The token that triggered this call, normally the element's ObjectBegin, has already
          // been taken from the reader and is not passed on. The nested reader therefore starts
          // just inside the element. For [{...}, {...}] this runs twice and the list ends with two
          // elements.
          pValue.Add(SimJsonLevelCalcDataSerializer.DeserializeJsonReader(__reader));
        }
        // The elements are stored in input order. Their contents are whatever the nested reader
        // filled in.
        root.power = pValue.ToArray();
        break;
      }
      // Same element-by-element read as power, stored in the critical field.
      case "critical":
      {
        List<SimJsonLevelCalcData> pValue = new List<SimJsonLevelCalcData>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          // Each element read here is independent of the power elements, even if the input objects
          // are identical.
          pValue.Add(SimJsonLevelCalcDataSerializer.DeserializeJsonReader(__reader));
        }
        // A later critical key in the same object replaces this array entirely.
        root.critical = pValue.ToArray();
        break;
      }
      // Same element-by-element read as power, stored in hp.
      case "hp":
      {
        List<SimJsonLevelCalcData> pValue = new List<SimJsonLevelCalcData>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add(SimJsonLevelCalcDataSerializer.DeserializeJsonReader(__reader));
        }
        // An empty input array [] stores a zero-length hp array with no nested calls.
        root.hp = pValue.ToArray();
        break;
      }
      // Same element-by-element read as power, stored in attack.
      case "attack":
      {
        List<SimJsonLevelCalcData> pValue = new List<SimJsonLevelCalcData>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add(SimJsonLevelCalcDataSerializer.DeserializeJsonReader(__reader));
        }
        root.attack = pValue.ToArray();
        break;
      }
      // Same element-by-element read as power, stored in defence. This is the last of the five
      // object-array keys.
      case "defence":
      {
        List<SimJsonLevelCalcData> pValue = new List<SimJsonLevelCalcData>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add(SimJsonLevelCalcDataSerializer.DeserializeJsonReader(__reader));
        }
        // Stored as a new array, so the caller owns it outright.
        root.defence = pValue.ToArray();
        break;
      }
      // Thirty-five int-array keys follow: limitLevelMax1 to limitLevelMax7, then seven each with
      // the Exp, Gold, Evolve and Breed suffixes. All are read with the same pattern as
      // playerLevel.
      case "limitLevelMax1":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          // Same unchecked long-to-int narrowing as in every int-array case.
          pValue.Add((int)subtoken.GetLong());
        }
        // Stored even if empty or cut short by ERROR.
        root.limitLevelMax1 = pValue.ToArray();
        break;
      }
      // Same int-array read. limitLevelMax2 does not depend on limitLevelMax1 having been read
      // first.
      case "limitLevelMax2":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax2 = pValue.ToArray();
        break;
      }
      // Same int-array read for limitLevelMax3.
      case "limitLevelMax3":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax3 = pValue.ToArray();
        break;
      }
      // Same int-array read for limitLevelMax4.
      case "limitLevelMax4":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax4 = pValue.ToArray();
        break;
      }
      // Same int-array read for limitLevelMax5.
      case "limitLevelMax5":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax5 = pValue.ToArray();
        break;
      }
      // Same int-array read for limitLevelMax6.
      case "limitLevelMax6":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax6 = pValue.ToArray();
        break;
      }
      // Same int-array read for limitLevelMax7, which ends the plain limitLevelMax group.
      case "limitLevelMax7":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // As in the other int-array cases, a duplicate key discards the earlier array.
        root.limitLevelMax7 = pValue.ToArray();
        break;
      }
      // limitLevelMax1Exp to limitLevelMax7Exp are distinct keys. Because "limitLevelMax1" is
      // matched as a whole string, it never matches "limitLevelMax1Exp", and each suffix group
      // fills its own fields.
      case "limitLevelMax1Exp":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // No check ties this array's length to limitLevelMax1. The two are stored independently.
        root.limitLevelMax1Exp = pValue.ToArray();
        break;
      }
      // Same int-array read for limitLevelMax2Exp. The Exp cases for 3 to 7 below repeat the
      // pattern.
      case "limitLevelMax2Exp":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax2Exp = pValue.ToArray();
        break;
      }
      case "limitLevelMax3Exp":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax3Exp = pValue.ToArray();
        break;
      }
      case "limitLevelMax4Exp":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax4Exp = pValue.ToArray();
        break;
      }
      case "limitLevelMax5Exp":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax5Exp = pValue.ToArray();
        break;
      }
      case "limitLevelMax6Exp":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax6Exp = pValue.ToArray();
        break;
      }
      // Last of the Exp suffix group.
      case "limitLevelMax7Exp":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax7Exp = pValue.ToArray();
        break;
      }
      // limitLevelMax1Gold to limitLevelMax7Gold are read as int arrays like the others. An amount
      // above 2147483647 wraps under the int cast instead of saturating.
      case "limitLevelMax1Gold":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          // For example, 3000000000 is read as a long and stored as -1294967296.
          pValue.Add((int)subtoken.GetLong());
        }
        // The field receives a new array each time the key appears.
        root.limitLevelMax1Gold = pValue.ToArray();
        break;
      }
      case "limitLevelMax2Gold":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax2Gold = pValue.ToArray();
        break;
      }
      case "limitLevelMax3Gold":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax3Gold = pValue.ToArray();
        break;
      }
      case "limitLevelMax4Gold":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax4Gold = pValue.ToArray();
        break;
      }
      case "limitLevelMax5Gold":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax5Gold = pValue.ToArray();
        break;
      }
      case "limitLevelMax6Gold":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax6Gold = pValue.ToArray();
        break;
      }
      // Last of the Gold suffix group.
      case "limitLevelMax7Gold":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax7Gold = pValue.ToArray();
        break;
      }
      // limitLevelMax1Evolve to limitLevelMax7Evolve follow the same int-array pattern.
      case "limitLevelMax1Evolve":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // Stored as read, with no range or ordering check on the values.
        root.limitLevelMax1Evolve = pValue.ToArray();
        break;
      }
      case "limitLevelMax2Evolve":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax2Evolve = pValue.ToArray();
        break;
      }
      case "limitLevelMax3Evolve":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax3Evolve = pValue.ToArray();
        break;
      }
      case "limitLevelMax4Evolve":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax4Evolve = pValue.ToArray();
        break;
      }
      case "limitLevelMax5Evolve":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax5Evolve = pValue.ToArray();
        break;
      }
      case "limitLevelMax6Evolve":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax6Evolve = pValue.ToArray();
        break;
      }
      // Last of the Evolve suffix group.
      case "limitLevelMax7Evolve":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax7Evolve = pValue.ToArray();
        break;
      }
      // limitLevelMax1Breed to limitLevelMax7Breed follow the same int-array pattern and close the
      // limitLevelMax keys.
      case "limitLevelMax1Breed":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          // Same unchecked narrowing from long to int.
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax1Breed = pValue.ToArray();
        break;
      }
      case "limitLevelMax2Breed":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax2Breed = pValue.ToArray();
        break;
      }
      case "limitLevelMax3Breed":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax3Breed = pValue.ToArray();
        break;
      }
      case "limitLevelMax4Breed":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax4Breed = pValue.ToArray();
        break;
      }
      case "limitLevelMax5Breed":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax5Breed = pValue.ToArray();
        break;
      }
      case "limitLevelMax6Breed":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax6Breed = pValue.ToArray();
        break;
      }
      // Last of the Breed suffix group. The next two cases are float scalars.
      case "limitLevelMax7Breed":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.limitLevelMax7Breed = pValue.ToArray();
        break;
      }
      // One-token float read, like powerRate. No token-type check is made before GetDouble.
      case "gearSameMonsterBonus":
      {
        // Narrowed from double to float. The round trip is exact because SerializeJsonData writes
        // this field widened from float.
        root.gearSameMonsterBonus = (float)__reader.GetToken().GetDouble();
        break;
      }
      // Same one-token float read. The key matches only the full string "gearSamePartsBonus".
      case "gearSamePartsBonus":
      {
        // Same double-to-float narrowing as the other scalar fields.
        root.gearSamePartsBonus = (float)__reader.GetToken().GetDouble();
        break;
      }
      // monsterLevelExp1 to monsterLevelExp7 are the last group of int-array keys, read with the
      // playerLevel pattern.
      case "monsterLevelExp1":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // A missing monsterLevelExp1 key leaves this field as the constructor set it, since this
        // assignment runs only when the key is present.
        root.monsterLevelExp1 = pValue.ToArray();
        break;
      }
      case "monsterLevelExp2":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.monsterLevelExp2 = pValue.ToArray();
        break;
      }
      case "monsterLevelExp3":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.monsterLevelExp3 = pValue.ToArray();
        break;
      }
      case "monsterLevelExp4":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.monsterLevelExp4 = pValue.ToArray();
        break;
      }
      case "monsterLevelExp5":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.monsterLevelExp5 = pValue.ToArray();
        break;
      }
      case "monsterLevelExp6":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        root.monsterLevelExp6 = pValue.ToArray();
        break;
      }
      // Last known key of the object.
      case "monsterLevelExp7":
      {
        List<int> pValue = new List<int>();
        for(;;)
        {
          SysJsonToken subtoken = __reader.GetToken();
          if(subtoken.type == SysJsonToken.Type.ArrayBegin)
          {
            continue;
          }
          else if(subtoken.type == SysJsonToken.Type.ArrayEnd)
          {
            break;
          }
          else if(subtoken.type == SysJsonToken.Type.ERROR)
          {
            break;
          }
          pValue.Add((int)subtoken.GetLong());
        }
        // Like every int-array field, this receives a copy made from the temporary list.
        root.monsterLevelExp7 = pValue.ToArray();
        break;
      }
      // Any key not listed above lands here, including misspelled or differently cased names.
      default:
      {
        // The type name, the unrecognised key and the shared reader are passed to
        // SysJsonUtil.CheckOptionParams. That helper decides what happens to the key's value and
        // where it leaves the reader before the outer loop reads again.
        SysJsonUtil.CheckOptionParams("SimJsonLevelBaseData",token.GetString(), __reader);
        // Once the helper returns, the outer loop resumes with whatever token the reader yields
        // next.
        break;
      }

      }
    }

    // Reached only after ObjectEnd or ERROR at this level, so the object may be complete or partly
    // filled.
    return root;
  }

  /// <summary>
  /// Serialize SimJsonLevelBaseData to JSON
  /// </summary>
  /// <param name="__data">Serialize data object</param>
  /// <returns>JSON string</returns>
  public static SysJsonData SerializeJsonData(SimJsonLevelBaseData __data) 
  {
    // Creates the root dictionary node, then adds keys in a fixed order that mirrors the reader's
    // cases. Every array field must be non-null: foreach over a null array throws
    // NullReferenceException, so no tree is returned. Arrays are written item by item through the
    // indexer, and scalars are assigned directly.
    SysJsonData dataSysJsonLevelBaseData = SysJsonData.CreateDictionary();
    { // playerLevel
      // An array of length zero makes no Add call for this key at all.
      foreach(int playerLevelItem in __data.playerLevel)
      {
        // The key is looked up through the indexer on every item, and Add appends to whatever node
        // that lookup yields. For {3, 5, 8}, three Add calls append 3, 5 and 8 in array order.
        dataSysJsonLevelBaseData["playerLevel"].Add(playerLevelItem);
      }
    }
    { // gearLevel1
      // The seven gearLevel arrays are written one after another, each under its own literal key.
      // These strings must stay identical to the reader's case labels.
      foreach(int gearLevel1Item in __data.gearLevel1)
      {
        dataSysJsonLevelBaseData["gearLevel1"].Add(gearLevel1Item);
      }
    }
    { // gearLevel2
      foreach(int gearLevel2Item in __data.gearLevel2)
      {
        dataSysJsonLevelBaseData["gearLevel2"].Add(gearLevel2Item);
      }
    }
    { // gearLevel3
      foreach(int gearLevel3Item in __data.gearLevel3)
      {
        dataSysJsonLevelBaseData["gearLevel3"].Add(gearLevel3Item);
      }
    }
    { // gearLevel4
      foreach(int gearLevel4Item in __data.gearLevel4)
      {
        dataSysJsonLevelBaseData["gearLevel4"].Add(gearLevel4Item);
      }
    }
    { // gearLevel5
      foreach(int gearLevel5Item in __data.gearLevel5)
      {
        dataSysJsonLevelBaseData["gearLevel5"].Add(gearLevel5Item);
      }
    }
    { // gearLevel6
      foreach(int gearLevel6Item in __data.gearLevel6)
      {
        dataSysJsonLevelBaseData["gearLevel6"].Add(gearLevel6Item);
      }
    }
    { // gearLevel7
      foreach(int gearLevel7Item in __data.gearLevel7)
      {
        dataSysJsonLevelBaseData["gearLevel7"].Add(gearLevel7Item);
      }
    }
    { // gearExp1
      // The gearExp arrays follow the same per-item pattern. Their lengths are written as they
      // are, with no comparison to the gearLevel arrays.
      foreach(int gearExp1Item in __data.gearExp1)
      {
        dataSysJsonLevelBaseData["gearExp1"].Add(gearExp1Item);
      }
    }
    { // gearExp2
      foreach(int gearExp2Item in __data.gearExp2)
      {
        dataSysJsonLevelBaseData["gearExp2"].Add(gearExp2Item);
      }
    }
    { // gearExp3
      foreach(int gearExp3Item in __data.gearExp3)
      {
        dataSysJsonLevelBaseData["gearExp3"].Add(gearExp3Item);
      }
    }
    { // gearExp4
      foreach(int gearExp4Item in __data.gearExp4)
      {
        dataSysJsonLevelBaseData["gearExp4"].Add(gearExp4Item);
      }
    }
    { // gearExp5
      foreach(int gearExp5Item in __data.gearExp5)
      {
        dataSysJsonLevelBaseData["gearExp5"].Add(gearExp5Item);
      }
    }
    { // gearExp6
      foreach(int gearExp6Item in __data.gearExp6)
      {
        dataSysJsonLevelBaseData["gearExp6"].Add(gearExp6Item);
      }
    }
    { // gearExp7
      foreach(int gearExp7Item in __data.gearExp7)
      {
        dataSysJsonLevelBaseData["gearExp7"].Add(gearExp7Item);
      }
    }
    // Each float widens to double exactly. 0.1f is passed on as about 0.100000001490116, not 0.1,
    // and reading it back narrows to the same float.
    dataSysJsonLevelBaseData["powerRate"] = (double)__data.powerRate;
    // Same exact float-to-double widening as powerRate.
    dataSysJsonLevelBaseData["propertyRate"] = (double)__data.propertyRate;
    // Written under "criticalRate", separate from the "critical" array written below.
    dataSysJsonLevelBaseData["criticalRate"] = (double)__data.criticalRate;
    // Each element becomes its own SysJsonData node through the nested serializer, and the nodes
    // are appended in the array's order. The power array itself must be non-null.
    foreach(SimJsonLevelCalcData powerItem in __data.power)
    {
      // The nested call returns a complete node for one element, which is then added under
      // "power". The element's own fields are handled entirely by SimJsonLevelCalcDataSerializer.
      dataSysJsonLevelBaseData["power"].Add(SimJsonLevelCalcDataSerializer.SerializeJsonData(powerItem));
    }
    // Same element-by-element write as power, under the "critical" key.
    foreach(SimJsonLevelCalcData criticalItem in __data.critical)
    {
      dataSysJsonLevelBaseData["critical"].Add(SimJsonLevelCalcDataSerializer.SerializeJsonData(criticalItem));
    }
    // Same element-by-element write as power, under the "hp" key.
    foreach(SimJsonLevelCalcData hpItem in __data.hp)
    {
      dataSysJsonLevelBaseData["hp"].Add(SimJsonLevelCalcDataSerializer.SerializeJsonData(hpItem));
    }
    // Same element-by-element write as power, under the "attack" key.
    foreach(SimJsonLevelCalcData attackItem in __data.attack)
    {
      dataSysJsonLevelBaseData["attack"].Add(SimJsonLevelCalcDataSerializer.SerializeJsonData(attackItem));
    }
    // Same element-by-element write as power, under the "defence" key. This is the last of the
    // object arrays.
    foreach(SimJsonLevelCalcData defenceItem in __data.defence)
    {
      dataSysJsonLevelBaseData["defence"].Add(SimJsonLevelCalcDataSerializer.SerializeJsonData(defenceItem));
    }
    { // limitLevelMax1
      // The thirty-five limitLevelMax arrays are written next, plain group first, then the Exp,
      // Gold, Evolve and Breed groups. The order matches the reader's case order, though the
      // reader accepts keys in any order.
      foreach(int limitLevelMax1Item in __data.limitLevelMax1)
      {
        dataSysJsonLevelBaseData["limitLevelMax1"].Add(limitLevelMax1Item);
      }
    }
    { // limitLevelMax2
      foreach(int limitLevelMax2Item in __data.limitLevelMax2)
      {
        dataSysJsonLevelBaseData["limitLevelMax2"].Add(limitLevelMax2Item);
      }
    }
    { // limitLevelMax3
      foreach(int limitLevelMax3Item in __data.limitLevelMax3)
      {
        dataSysJsonLevelBaseData["limitLevelMax3"].Add(limitLevelMax3Item);
      }
    }
    { // limitLevelMax4
      foreach(int limitLevelMax4Item in __data.limitLevelMax4)
      {
        dataSysJsonLevelBaseData["limitLevelMax4"].Add(limitLevelMax4Item);
      }
    }
    { // limitLevelMax5
      foreach(int limitLevelMax5Item in __data.limitLevelMax5)
      {
        dataSysJsonLevelBaseData["limitLevelMax5"].Add(limitLevelMax5Item);
      }
    }
    { // limitLevelMax6
      foreach(int limitLevelMax6Item in __data.limitLevelMax6)
      {
        dataSysJsonLevelBaseData["limitLevelMax6"].Add(limitLevelMax6Item);
      }
    }
    { // limitLevelMax7
      foreach(int limitLevelMax7Item in __data.limitLevelMax7)
      {
        dataSysJsonLevelBaseData["limitLevelMax7"].Add(limitLevelMax7Item);
      }
    }
    { // limitLevelMax1Exp
      // Exp suffix group. Each key here must match its reader case exactly, suffix included.
      foreach(int limitLevelMax1ExpItem in __data.limitLevelMax1Exp)
      {
        dataSysJsonLevelBaseData["limitLevelMax1Exp"].Add(limitLevelMax1ExpItem);
      }
    }
    { // limitLevelMax2Exp
      foreach(int limitLevelMax2ExpItem in __data.limitLevelMax2Exp)
      {
        dataSysJsonLevelBaseData["limitLevelMax2Exp"].Add(limitLevelMax2ExpItem);
      }
    }
    { // limitLevelMax3Exp
      foreach(int limitLevelMax3ExpItem in __data.limitLevelMax3Exp)
      {
        dataSysJsonLevelBaseData["limitLevelMax3Exp"].Add(limitLevelMax3ExpItem);
      }
    }
    { // limitLevelMax4Exp
      foreach(int limitLevelMax4ExpItem in __data.limitLevelMax4Exp)
      {
        dataSysJsonLevelBaseData["limitLevelMax4Exp"].Add(limitLevelMax4ExpItem);
      }
    }
    { // limitLevelMax5Exp
      foreach(int limitLevelMax5ExpItem in __data.limitLevelMax5Exp)
      {
        dataSysJsonLevelBaseData["limitLevelMax5Exp"].Add(limitLevelMax5ExpItem);
      }
    }
    { // limitLevelMax6Exp
      foreach(int limitLevelMax6ExpItem in __data.limitLevelMax6Exp)
      {
        dataSysJsonLevelBaseData["limitLevelMax6Exp"].Add(limitLevelMax6ExpItem);
      }
    }
    { // limitLevelMax7Exp
      foreach(int limitLevelMax7ExpItem in __data.limitLevelMax7Exp)
      {
        dataSysJsonLevelBaseData["limitLevelMax7Exp"].Add(limitLevelMax7ExpItem);
      }
    }
    { // limitLevelMax1Gold
      // Gold suffix group. Values are written as the stored ints, so a value that wrapped on
      // reading is written back in its wrapped form.
      foreach(int limitLevelMax1GoldItem in __data.limitLevelMax1Gold)
      {
        dataSysJsonLevelBaseData["limitLevelMax1Gold"].Add(limitLevelMax1GoldItem);
      }
    }
    { // limitLevelMax2Gold
      foreach(int limitLevelMax2GoldItem in __data.limitLevelMax2Gold)
      {
        dataSysJsonLevelBaseData["limitLevelMax2Gold"].Add(limitLevelMax2GoldItem);
      }
    }
    { // limitLevelMax3Gold
      foreach(int limitLevelMax3GoldItem in __data.limitLevelMax3Gold)
      {
        dataSysJsonLevelBaseData["limitLevelMax3Gold"].Add(limitLevelMax3GoldItem);
      }
    }
    { // limitLevelMax4Gold
      foreach(int limitLevelMax4GoldItem in __data.limitLevelMax4Gold)
      {
        dataSysJsonLevelBaseData["limitLevelMax4Gold"].Add(limitLevelMax4GoldItem);
      }
    }
    { // limitLevelMax5Gold
      foreach(int limitLevelMax5GoldItem in __data.limitLevelMax5Gold)
      {
        dataSysJsonLevelBaseData["limitLevelMax5Gold"].Add(limitLevelMax5GoldItem);
      }
    }
    { // limitLevelMax6Gold
      foreach(int limitLevelMax6GoldItem in __data.limitLevelMax6Gold)
      {
        dataSysJsonLevelBaseData["limitLevelMax6Gold"].Add(limitLevelMax6GoldItem);
      }
    }
    { // limitLevelMax7Gold
      foreach(int limitLevelMax7GoldItem in __data.limitLevelMax7Gold)
      {
        dataSysJsonLevelBaseData["limitLevelMax7Gold"].Add(limitLevelMax7GoldItem);
      }
    }
    { // limitLevelMax1Evolve
      // Evolve suffix group, written with the same per-item Add.
      foreach(int limitLevelMax1EvolveItem in __data.limitLevelMax1Evolve)
      {
        dataSysJsonLevelBaseData["limitLevelMax1Evolve"].Add(limitLevelMax1EvolveItem);
      }
    }
    { // limitLevelMax2Evolve
      foreach(int limitLevelMax2EvolveItem in __data.limitLevelMax2Evolve)
      {
        dataSysJsonLevelBaseData["limitLevelMax2Evolve"].Add(limitLevelMax2EvolveItem);
      }
    }
    { // limitLevelMax3Evolve
      foreach(int limitLevelMax3EvolveItem in __data.limitLevelMax3Evolve)
      {
        dataSysJsonLevelBaseData["limitLevelMax3Evolve"].Add(limitLevelMax3EvolveItem);
      }
    }
    { // limitLevelMax4Evolve
      foreach(int limitLevelMax4EvolveItem in __data.limitLevelMax4Evolve)
      {
        dataSysJsonLevelBaseData["limitLevelMax4Evolve"].Add(limitLevelMax4EvolveItem);
      }
    }
    { // limitLevelMax5Evolve
      foreach(int limitLevelMax5EvolveItem in __data.limitLevelMax5Evolve)
      {
        dataSysJsonLevelBaseData["limitLevelMax5Evolve"].Add(limitLevelMax5EvolveItem);
      }
    }
    { // limitLevelMax6Evolve
      foreach(int limitLevelMax6EvolveItem in __data.limitLevelMax6Evolve)
      {
        dataSysJsonLevelBaseData["limitLevelMax6Evolve"].Add(limitLevelMax6EvolveItem);
      }
    }
    { // limitLevelMax7Evolve
      foreach(int limitLevelMax7EvolveItem in __data.limitLevelMax7Evolve)
      {
        dataSysJsonLevelBaseData["limitLevelMax7Evolve"].Add(limitLevelMax7EvolveItem);
      }
    }
    { // limitLevelMax1Breed
      // Breed suffix group, the last limitLevelMax arrays.
      foreach(int limitLevelMax1BreedItem in __data.limitLevelMax1Breed)
      {
        dataSysJsonLevelBaseData["limitLevelMax1Breed"].Add(limitLevelMax1BreedItem);
      }
    }
    { // limitLevelMax2Breed
      foreach(int limitLevelMax2BreedItem in __data.limitLevelMax2Breed)
      {
        dataSysJsonLevelBaseData["limitLevelMax2Breed"].Add(limitLevelMax2BreedItem);
      }
    }
    { // limitLevelMax3Breed
      foreach(int limitLevelMax3BreedItem in __data.limitLevelMax3Breed)
      {
        dataSysJsonLevelBaseData["limitLevelMax3Breed"].Add(limitLevelMax3BreedItem);
      }
    }
    { // limitLevelMax4Breed
      foreach(int limitLevelMax4BreedItem in __data.limitLevelMax4Breed)
      {
        dataSysJsonLevelBaseData["limitLevelMax4Breed"].Add(limitLevelMax4BreedItem);
      }
    }
    { // limitLevelMax5Breed
      foreach(int limitLevelMax5BreedItem in __data.limitLevelMax5Breed)
      {
        dataSysJsonLevelBaseData["limitLevelMax5Breed"].Add(limitLevelMax5BreedItem);
      }
    }
    { // limitLevelMax6Breed
      foreach(int limitLevelMax6BreedItem in __data.limitLevelMax6Breed)
      {
        dataSysJsonLevelBaseData["limitLevelMax6Breed"].Add(limitLevelMax6BreedItem);
      }
    }
    { // limitLevelMax7Breed
      foreach(int limitLevelMax7BreedItem in __data.limitLevelMax7Breed)
      {
        dataSysJsonLevelBaseData["limitLevelMax7Breed"].Add(limitLevelMax7BreedItem);
      }
    }
    // Float widened to double, the same as powerRate, and read back exactly by the matching reader
    // case.
    dataSysJsonLevelBaseData["gearSameMonsterBonus"] = (double)__data.gearSameMonsterBonus;
    // Same exact float-to-double widening for the second bonus field.
    dataSysJsonLevelBaseData["gearSamePartsBonus"] = (double)__data.gearSamePartsBonus;
    { // monsterLevelExp1
      // The monsterLevelExp arrays are the last fields written. Each needs a non-null array, like
      // every other array field.
      foreach(int monsterLevelExp1Item in __data.monsterLevelExp1)
      {
        dataSysJsonLevelBaseData["monsterLevelExp1"].Add(monsterLevelExp1Item);
      }
    }
    { // monsterLevelExp2
      foreach(int monsterLevelExp2Item in __data.monsterLevelExp2)
      {
        dataSysJsonLevelBaseData["monsterLevelExp2"].Add(monsterLevelExp2Item);
      }
    }
    { // monsterLevelExp3
      foreach(int monsterLevelExp3Item in __data.monsterLevelExp3)
      {
        dataSysJsonLevelBaseData["monsterLevelExp3"].Add(monsterLevelExp3Item);
      }
    }
    { // monsterLevelExp4
      foreach(int monsterLevelExp4Item in __data.monsterLevelExp4)
      {
        dataSysJsonLevelBaseData["monsterLevelExp4"].Add(monsterLevelExp4Item);
      }
    }
    { // monsterLevelExp5
      foreach(int monsterLevelExp5Item in __data.monsterLevelExp5)
      {
        dataSysJsonLevelBaseData["monsterLevelExp5"].Add(monsterLevelExp5Item);
      }
    }
    { // monsterLevelExp6
      foreach(int monsterLevelExp6Item in __data.monsterLevelExp6)
      {
        dataSysJsonLevelBaseData["monsterLevelExp6"].Add(monsterLevelExp6Item);
      }
    }
    { // monsterLevelExp7
      // Last array field. After it, the tree holds every key this method knows.
      foreach(int monsterLevelExp7Item in __data.monsterLevelExp7)
      {
        dataSysJsonLevelBaseData["monsterLevelExp7"].Add(monsterLevelExp7Item);
      }
    }
    // The tree is returned unrendered. Serialize turns it into text, and a caller building a
    // larger SysJsonData can add this node directly.
    return dataSysJsonLevelBaseData;
  }

}
}
