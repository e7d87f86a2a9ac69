/*
 * Keeps every live proxy, finds one by file name for reuse, and each frame updates them all and
 * removes those that report they can be released.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRAROTEC
{
	public class SysWWWProxyManager : SysSingletonBase< SysWWWProxyManager >
	{
		private List< SysWWWProxy > proxys_ = new List< SysWWWProxy >();
		
		public SysWWWProxy GetProxy( string filename )
		{
			return proxys_.Find( ( SysWWWProxy proxy ) => { return proxy.filename == filename; } );
		}
		
		public void Store( SysWWWProxy proxy )
		{
			proxys_.Add( proxy );
		}
		
		void Update()
		{
			int i = 0;
			while ( i < proxys_.Count )
			{
				proxys_[ i ].Update();
				if( proxys_[ i ].IsDestroyed() )
				{
					// The index is not advanced after RemoveAt, because the next proxy has shifted
					// into slot i.
					proxys_.RemoveAt( i );
				}
				else
				{
					i++;
				}
			}
		}
	}
}
