/*
 * Keeps the most recently constructed debug object in a static field, together with its setting,
 * and provides static logging, assert and break hooks that the other classes call.
 */
using UnityEngine;

namespace SphingoForUnity
{
	public class SphingoDebug
	{
		// --------------------Static Data---------------------

		private static SphingoDebug s_instance = null;
		public static SphingoDebug instance { get{ return s_instance; } }

		public SphingoDebug( SpDebugSetting debugSetting )
		{
			// Each construction replaces the static instance. _terminate and _releaseLoginWorkMem
			// check this field before they log.
			s_instance = this;
			m_debugSetting = debugSetting;
		}

		public void Destroy()
		{
			m_debugSetting = null;
		}

		// --------------------Public Function-----------------

		public static void Break(){}
		public static void Assert( bool cond ){}
		public static void Log( string text ){}
		public static void LogError( string text ){}
		public static void PacketLog( string text ){}
		public static void SphingoDebugLog( string text ){}

		// --------------------Private Function----------------

		void OnDestroy()
		{
			s_instance = null;
		}

		// --------------------Private Data--------------------

		private SpDebugSetting m_debugSetting;
	}
}
