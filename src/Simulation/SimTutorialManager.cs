namespace Simulation
{
	/// <summary>
	/// チュートリアル管理 (任意型チュートリアルの番号: SimTutorialUtil.IsOptionTutorial に渡す)
	/// </summary>
	public class SimTutorialManager
	{
		public static class IdentificationNumber
		{
			public const int TutorialOption_114 = 114;
		}
	}
}
