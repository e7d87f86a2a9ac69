/*
 * Plain data holder pairing a float rate with a name.
 */
namespace Simulation
{
    /// <summary>
    /// ギルドバトルのクエストリザルト画面で使う
    /// </summary>
    public class SimJsonGvGQuestResultBonus
    {
        public float rate;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string name = string.Empty;
    }
}
