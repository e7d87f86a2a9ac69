/*
 * A persistent singleton with no behaviour beyond what its base class gives.
 */
using UnityEngine;

namespace DRAROTEC
{
	public class SysResidentManager : SysSingletonBase<SysResidentManager>
	{
	}
}
