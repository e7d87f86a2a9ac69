/*
 * Sends the guild dissolve request with no form fields and parses the response text into a
 * SimJsonGuildDissolve held in __jsonResult, then reports its res, msg and stat. In dummy-server
 * mode it runs SimSeqDummyServerGuildDissolve in phase 0 and reads lastRequest.result in phase 1.
 */
namespace Simulation
{
public class SimSeqHttpRequestGuildDissolve : SimSeqHttpRequestBase
{
	SimJsonGuildDissolve __jsonResult;
	public SimJsonGuildDissolve jsonResult
	{
		get
		{
			return __jsonResult;
		}
	}
	
	protected override string url
	{
		get
		{
			return "/socialsv/game/guild/GuildDissolve.do";
		}
	}
	
	/// <summary>
	/// Adds no fields, since this request takes no parameters.
	/// </summary>
	protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
	{
	}

	protected override object Deserialize( string __jsonText )
	{
		__jsonResult = SimJsonGuildDissolveSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) );
		return __jsonResult;
	}


	DRAROTEC.SysCommandRequest request_;

	protected override void cmdDummyServer()
	{
		switch ( phase )
		{
		case 0:
			WaitSequence( setupDummyServer_( new SimSeqDummyServerGuildDissolve( this ) ) );
			phase++;
			break;
		case 1:
			// The as cast gives null for a missing result or one of another type, and the result
			// methods then report -1 and an empty message.
			__jsonResult = lastRequest.result as SimJsonGuildDissolve;
			Done( __jsonResult );
			break;
		}
	}

	#region	/// ResultEntityInterface @implement

	protected override int GetResCode()
	{
		if ( __jsonResult == null )
			return -1;
		return __jsonResult.res;
	}

	protected override string GetErrorMessage()
	{
		if ( __jsonResult == null )
			return string.Empty;
		return __jsonResult.msg;
	}

	protected override int GetResStatus()
	{
		if ( __jsonResult == null )
			return -1;
		return __jsonResult.stat;
	}

	#endregion
}

}
