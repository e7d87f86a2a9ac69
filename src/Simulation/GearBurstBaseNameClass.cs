/*
 * Plain data holder for a gear burst's id, name, monster name and detail text.
 */
namespace Simulation {
    /// <summary>
    /// ギアの狩技基底クラス
    /// </summary>
    public class GearBurstBaseNameClass {

        public int burstId;

        public string name;

        public string monsterName;

        public string detail;
    }
}
