namespace Simulation
{
	/// <summary>
	/// シナリオスクリプトを保持する
	/// </summary>
	public class SimScenarioData
	{
        /// <summary>
        /// One entry per command; each is the comma-split columns of that command.
        /// </summary>
        public string[][]        lines;          // シナリオのコマンド行
	}
}
