/*
 * Carries the source gear, resulting gear, material sets and a count for an evolution.
 */
namespace Simulation {
	// 進化のギアデータを保持するクラス
	public class SimEvolutionParameter {
        public SimEvolutionMaterial[] evolutionMaterial;

        public SimJsonGearData originalGear;    // 素材ギア
        public SimJsonGearData evolutionGear;    // 進化ギア
        public int count;
	}
}
