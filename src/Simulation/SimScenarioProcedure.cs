/*
 * Base for line handlers: keeps the owning executer; Procedure returns null by default, claiming
 * no line.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimScenarioProcedure : SysCommandExecuter
	{
		private SimScenarioExecuter executer_;

		public SimScenarioProcedure(SimScenarioExecuter executer)
		{
			executer_ = executer;
		}

		public SimScenarioExecuter executer
		{
			get { return executer_; }
		}

		public virtual SysCommandRequest Procedure(string[] line)
		{
			return null;
		}
	}
}
