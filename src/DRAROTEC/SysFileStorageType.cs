/*
 * Bit flags for file storage; Default reuses value 1, the Compress bit.
 */
using System;

namespace DRAROTEC
{
	[Flags]
	public enum SysFileStorageType
	{
		None = 0,
		Compress = 1,
		Temporary = 2,
		Default = 1
	}
}
