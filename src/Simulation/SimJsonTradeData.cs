/*
 * Defines the trade entry fields and a serializer for them. DeserializeJsonReader creates an empty
 * instance and hands it to DeserializeAssignment. That method walks key and value tokens from the
 * shared SysJsonReader and fills fields in place until ObjectEnd or EOF. SerializeJsonData writes
 * integers widened to long, strings as they are, and nested gear objects as the data trees built
 * by their own serializers. Serialize renders that tree as text.
 */
namespace Simulation
{

public class SimJsonTradeData
{
	/// <summary>
	/// new int() is zero, the same value as the type's default.
	/// </summary>
	public int tradeId = new int();
	public int medal = new int();
	public int cell = new int();
	public string tradeLimit = string.Empty;
	public string text = string.Empty;
	public string name = string.Empty;
	public int rarity = new int();
	/// <summary>
	/// Each gear slot starts as its own new object, so a missing key in the JSON still leaves a
	/// usable instance.
	/// </summary>
	public SimJsonTradeDataGear weapon = new SimJsonTradeDataGear();
	public SimJsonTradeDataGear helmet = new SimJsonTradeDataGear();
	public SimJsonTradeDataGear armor = new SimJsonTradeDataGear();
	public SimJsonTradeDataGear gauntlet = new SimJsonTradeDataGear();
	public int hp = new int();
	public int power = new int();
	public int totalPower = new int();
	public SimJsonGearData gear = new SimJsonGearData();
	public string detail = string.Empty;
	public int itemId = new int();
	public int num = new int();
}

public class SimJsonTradeDataSerializer {
	
	public static string Serialize(SimJsonTradeData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// Splits creation from filling, so the returned object holds defaults for any key the text
	/// leaves out.
	/// </summary>
	public static SimJsonTradeData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		var data = new SimJsonTradeData();
		DeserializeAssignment(data, __reader);
		return data;
	}
	
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonTradeData __data)
	{	
		
		var dictionary = DRAROTEC.SysJsonData.CreateDictionary();
		// Integer fields are widened to long before being stored, which never changes their value.
		dictionary["tradeId"] = ((long)__data.tradeId);
		dictionary["medal"] = ((long)__data.medal);
		dictionary["cell"] = ((long)__data.cell);
		dictionary["tradeLimit"] = (__data.tradeLimit);
		dictionary["text"] = (__data.text);
		dictionary["name"] = (__data.name);
		dictionary["rarity"] = ((long)__data.rarity);
		// Nested objects are stored as the data from the nested SerializeJsonData call, so the
		// output holds them as nested JSON objects.
		dictionary["weapon"] = SimJsonTradeDataGearSerializer.SerializeJsonData(__data.weapon);
		dictionary["helmet"] = SimJsonTradeDataGearSerializer.SerializeJsonData(__data.helmet);
		dictionary["armor"] = SimJsonTradeDataGearSerializer.SerializeJsonData(__data.armor);
		dictionary["gauntlet"] = SimJsonTradeDataGearSerializer.SerializeJsonData(__data.gauntlet);
		dictionary["hp"] = ((long)__data.hp);
		dictionary["power"] = ((long)__data.power);
		dictionary["totalPower"] = ((long)__data.totalPower);
		dictionary["gear"] = SimJsonGearDataSerializer.SerializeJsonData(__data.gear);
		dictionary["detail"] = (__data.detail);
		dictionary["itemId"] = ((long)__data.itemId);
		dictionary["num"] = ((long)__data.num);

		return dictionary;
	}
	
	/// <summary>
	/// Fills the passed instance in place rather than returning a new one. Repeated keys overwrite
	/// earlier values, and absent keys keep the constructor defaults.
	/// </summary>
	static void DeserializeAssignment(SimJsonTradeData __data, DRAROTEC.SysJsonReader __reader)
	{
		
		while(true) {
			var jt = __reader.GetToken();
			
			if (jt.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
				continue;
			}
			if (jt.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
				break;
			}
			// End of input is checked through Type.EOF, so a text that stops before the closing
			// brace still returns the fields read so far.
			if (jt.type == DRAROTEC.SysJsonToken.Type.EOF) {
				break;
			}			
			switch( jt.GetString() ) {
				case "tradeId":
				{
					// The long from GetLong is narrowed by an explicit cast. In the default
					// unchecked context a value past int range wraps, so 4294967297 becomes 1.
					__data.tradeId = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "medal":
				{
					__data.medal = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "cell":
				{
					__data.cell = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "tradeLimit":
				{
					__data.tradeLimit = __reader.GetToken().GetString();
					break;
				}						
				case "text":
				{
					__data.text = __reader.GetToken().GetString();
					break;
				}						
				case "name":
				{
					__data.name = __reader.GetToken().GetString();
					break;
				}						
				case "rarity":
				{
					__data.rarity = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "weapon":
				{				
					// The reader itself is passed on, so the gear deserializer consumes the nested
					// object's tokens. This loop then resumes with the next key of the trade
					// object.
					__data.weapon = SimJsonTradeDataGearSerializer.DeserializeJsonReader(__reader);

					break;
				}					
				case "helmet":
				{				
					__data.helmet = SimJsonTradeDataGearSerializer.DeserializeJsonReader(__reader);

					break;
				}					
				case "armor":
				{				
					__data.armor = SimJsonTradeDataGearSerializer.DeserializeJsonReader(__reader);

					break;
				}					
				case "gauntlet":
				{				
					__data.gauntlet = SimJsonTradeDataGearSerializer.DeserializeJsonReader(__reader);

					break;
				}					
				case "hp":
				{
					__data.hp = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "power":
				{
					__data.power = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "totalPower":
				{
					__data.totalPower = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "gear":
				{				
					__data.gear = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);

					break;
				}					
				case "detail":
				{
					__data.detail = __reader.GetToken().GetString();
					break;
				}						
				case "itemId":
				{
					__data.itemId = (int)__reader.GetToken().GetLong();
					break;
				}						
				case "num":
				{
					__data.num = (int)__reader.GetToken().GetLong();
					break;
				}							
				default:
				{
					// Unrecognised keys go to CheckOptionParams with the type name and the reader
					// positioned after the key, and the loop then reads its next token as a key.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonTradeData", jt.GetString(), __reader);
					break;
				}
			}
			
		}
		
	}
}

} // Simulation
