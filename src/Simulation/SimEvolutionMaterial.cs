/*
 * Holds evolution material gear in a fixed array with a selection count.
 */
using System;

namespace Simulation {
	// 進化素材のギアを保持するクラス
	public class SimEvolutionMaterial: Object {
		
		public SimJsonGearData[] materialGear;
		public int selectCount;
		
		public SimEvolutionMaterial() {
			// Allocates 9999 slots, all null until filled.
			materialGear = new SimJsonGearData[9999];
			selectCount	= 0;
		}
	}
}
