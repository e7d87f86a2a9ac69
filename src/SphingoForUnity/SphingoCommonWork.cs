/*
 * Holds one set of flags, addresses and buffers that the connector and distributor share by
 * reference.
 */
using UnityEngine;
using System;

namespace SphingoForUnity
{
	[Serializable]
	public class SphingoCommonWork
	{
		public bool logoutExec = false;
		public SPT_ADDR ownIpAddr = new SPT_ADDR();
		public SPD_TRANSPORT transport = new SPD_TRANSPORT();
		public bool disableNagleAlgorithm = false;

		public IntPtr makePacketWork = IntPtr.Zero;
	}
}
