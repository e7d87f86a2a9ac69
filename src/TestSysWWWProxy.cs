using UnityEngine;
using DRAROTEC;

public class TestSysWWWProxy : SysSequenceBase
{
	private SysWWWProxy www_;

	public TestSysWWWProxy() : base()
	{
	}
	
    protected override void OnDestroy()
    {
		// Drops this sequence's reference so the manager can release the bundle.
		if( www_ != null )
		{
			www_.Unload( true );
			www_ = null;
		}
    }
    
    protected override void cmdEntry()
    {
		switch( phase )
		{
		case 0:
			{
				// Phase 0 requests the download once; phase 1 polls on each call until done or
				// errored.
				// The page comes from the download server of the build setting (this machine's stand-in).
				if( SysBuildSetting.instance == null ) SysBuildSettingUtil.LoadBuildSetting();
				www_ = SysWWWProxy.LoadFromCacheOrDownload( SysBuildSetting.downloadServer, 0 );
				++phase;
			}
			break;
		case 1:
			{
				if( www_.isDone )
				{
					Done();
				}
				else if( string.IsNullOrEmpty( www_.error ) == false )
				{
					Done( www_.error );
				}
			}
			break;
		}

    }
}
