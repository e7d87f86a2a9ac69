/*
 * Holds level tables as public arrays and scalars. Most of them come in parallel sets numbered 1
 * to 7. Every array starts empty rather than null, so code can read Length without a null check,
 * and every float starts at 0.
 */
namespace Simulation
{
	public class SimJsonLevelBaseData
	{
		/// <summary>
		/// A single unnumbered int table.
		/// </summary>
		public int[] playerLevel = new int[0];
		/// <summary>
		/// gearLevel1 to gearLevel7 form one numbered set, in step with gearExp1 to gearExp7 below.
		/// </summary>
		public int[] gearLevel1 = new int[0];
		public int[] gearLevel2 = new int[0];
		public int[] gearLevel3 = new int[0];
		public int[] gearLevel4 = new int[0];
		public int[] gearLevel5 = new int[0];
		public int[] gearLevel6 = new int[0];
		public int[] gearLevel7 = new int[0];
		/// <summary>
		/// The numbered gearExp tables.
		/// </summary>
		public int[] gearExp1 = new int[0];
		public int[] gearExp2 = new int[0];
		public int[] gearExp3 = new int[0];
		public int[] gearExp4 = new int[0];
		public int[] gearExp5 = new int[0];
		public int[] gearExp6 = new int[0];
		public int[] gearExp7 = new int[0];
		/// <summary>
		/// These five arrays hold SimJsonLevelCalcData entries instead of plain ints.
		/// </summary>
		public SimJsonLevelCalcData[] power = new SimJsonLevelCalcData[0];
		public SimJsonLevelCalcData[] critical = new SimJsonLevelCalcData[0];
		public SimJsonLevelCalcData[] hp = new SimJsonLevelCalcData[0];
		public SimJsonLevelCalcData[] attack = new SimJsonLevelCalcData[0];
		public SimJsonLevelCalcData[] defence = new SimJsonLevelCalcData[0];
		/// <summary>
		/// limitLevelMax1 to limitLevelMax7 begin five parallel numbered sets; the Exp, Gold,
		/// Evolve and Breed sets follow with the same numbering.
		/// </summary>
		public int[] limitLevelMax1 = new int[0];
		public int[] limitLevelMax2 = new int[0];
		public int[] limitLevelMax3 = new int[0];
		public int[] limitLevelMax4 = new int[0];
		public int[] limitLevelMax5 = new int[0];
		public int[] limitLevelMax6 = new int[0];
		public int[] limitLevelMax7 = new int[0];
		/// <summary>
		/// The Exp set matching the limitLevelMax numbers.
		/// </summary>
		public int[] limitLevelMax1Exp = new int[0];
		public int[] limitLevelMax2Exp = new int[0];
		public int[] limitLevelMax3Exp = new int[0];
		public int[] limitLevelMax4Exp = new int[0];
		public int[] limitLevelMax5Exp = new int[0];
		public int[] limitLevelMax6Exp = new int[0];
		public int[] limitLevelMax7Exp = new int[0];
		/// <summary>
		/// The Gold set matching the limitLevelMax numbers.
		/// </summary>
		public int[] limitLevelMax1Gold = new int[0];
		public int[] limitLevelMax2Gold = new int[0];
		public int[] limitLevelMax3Gold = new int[0];
		public int[] limitLevelMax4Gold = new int[0];
		public int[] limitLevelMax5Gold = new int[0];
		public int[] limitLevelMax6Gold = new int[0];
		public int[] limitLevelMax7Gold = new int[0];
		/// <summary>
		/// The Evolve set matching the limitLevelMax numbers.
		/// </summary>
		public int[] limitLevelMax1Evolve = new int[0];
		public int[] limitLevelMax2Evolve = new int[0];
		public int[] limitLevelMax3Evolve = new int[0];
		public int[] limitLevelMax4Evolve = new int[0];
		public int[] limitLevelMax5Evolve = new int[0];
		public int[] limitLevelMax6Evolve = new int[0];
		public int[] limitLevelMax7Evolve = new int[0];
		/// <summary>
		/// The Breed set matching the limitLevelMax numbers.
		/// </summary>
		public int[] limitLevelMax1Breed = new int[0];
		public int[] limitLevelMax2Breed = new int[0];
		public int[] limitLevelMax3Breed = new int[0];
		public int[] limitLevelMax4Breed = new int[0];
		public int[] limitLevelMax5Breed = new int[0];
		public int[] limitLevelMax6Breed = new int[0];
		public int[] limitLevelMax7Breed = new int[0];
		/// <summary>
		/// monsterLevelExp1 to monsterLevelExp7 form a separate numbered set.
		/// </summary>
		public int[] monsterLevelExp1 = new int[0];
		public int[] monsterLevelExp2 = new int[0];
		public int[] monsterLevelExp3 = new int[0];
		public int[] monsterLevelExp4 = new int[0];
		public int[] monsterLevelExp5 = new int[0];
		public int[] monsterLevelExp6 = new int[0];
		public int[] monsterLevelExp7 = new int[0];
		/// <summary>
		/// Single float values, unlike the per-number tables above.
		/// </summary>
		public float powerRate = 0.0f;
		public float propertyRate = 0.0f;
		public float criticalRate = 0.0f;
		public float gearSameMonsterBonus = 0.0f;
		public float gearSamePartsBonus = 0.0f;
	}
}
