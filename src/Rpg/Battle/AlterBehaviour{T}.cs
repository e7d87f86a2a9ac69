/*
 * Adds a fixed Factor value and lets the constructor choose IsOnlyDirty.
 */
namespace Rpg.Battle
{
	public class AlterBehaviour<T> : AlterBehaviour where T : struct
	{
		public T Factor
		{
			get;
			private set;
		}

		public AlterBehaviour(T factor, bool isOnlyDirty = false)
		{
			this.Factor = factor;
			base.IsOnlyDirty = isOnlyDirty;
		}
	}
}
