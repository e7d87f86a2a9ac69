/*
 * A sequence that calls SimLobiSetting.StopCapturing and, only if isCaptured was set, clears that
 * flag and calls PresentLobiPost, then finishes with null.
 */
using DRAROTEC ;

namespace Simulation
{
public class SimSeqLobiPost : SysSequenceBase {

	public SimSeqLobiPost() : base(){
	}
	
	protected override void cmdEntry()
	{
		SimLobiSetting.StopCapturing();
		if( !SimLobiSetting.isCaptured )
		{
			Done(null);
		}else{
			SimLobiSetting.isCaptured = false;
			SimLobiSetting.PresentLobiPost();
			Done(null);
		}
	}
}
}
