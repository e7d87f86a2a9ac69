/*
 * Plain data record pairing a gear category's numeric id with its name.
 */
namespace Simulation
{
    public class SimJsonGearCategoryData
    {
        public int id;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string name = string.Empty;
    }
}
