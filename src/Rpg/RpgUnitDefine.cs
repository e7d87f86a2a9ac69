/*
 * Holds unit-wide constants: the maximum number of attack target units.
 */
using UnityEngine;
using Rpg;

namespace Rpg
{
	public class RpgUnitDefine
	{
		public const int MaxAttackTargetUnitNum = 4;
	}
}
