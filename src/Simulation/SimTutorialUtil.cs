namespace Simulation
{
	/// <summary>
	/// チュートリアルユーティリティクラス.
	/// </summary>
	public class SimTutorialUtil
	{
		
		/// <summary>
		/// 任意型チュートリアルフラグを取得.
		/// チュートリアル可能不可能に関わらず取得.
		/// </summary>
		/// <returns><c>true</c>, if option tutorial was ised, <c>false</c> otherwise.</returns>
		/// <param name="tutorialId">Tutorial identifier.</param>
		public static bool IsOptionTutorial (int tutorialId)
		{
			// Before login data exists, no optional tutorial counts as pending.
			if (SimParamManager.jsonLoginData == null) {
				return false;
			}
			// optTutorialIds holds the pending optional tutorial ids; a match means that tutorial
			// has not been cleared.
			foreach (var optTutorialId in SimParamManager.jsonLoginData.optTutorialIds) {
				if (optTutorialId == tutorialId) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// 任意型チュートリアルフラグを削除.
		/// </summary>
		/// <param name="tutorialId">Tutorial identifier.</param>
		public static void DeleteOptionTutorial (int tutorialId)
		{
			if (SimParamManager.jsonLoginData == null) {
				return;
			}
			for (int i = 0; i < SimParamManager.jsonLoginData.optTutorialIds.Length; i++) {
				if (SimParamManager.jsonLoginData.optTutorialIds [i] == tutorialId) {
					// Cleared slots are set to 0 instead of removed, so the array length never
					// changes; tutorial id 0 would match these cleared slots.
					SimParamManager.jsonLoginData.optTutorialIds [i] = 0;
				}
			}
		}
	}
}
