/*
 * Sends the guild create request to a fixed path with whichever of name, comment, activity,
 * activeTime and admission were assigned. Deserialize parses the response text into a
 * SimJsonGuildCreate stored in __jsonResult, and the result methods read res, msg and stat from
 * it. In dummy-server mode, phase 0 runs a SimSeqDummyServerGuildCreate and phase 1 takes
 * lastRequest.result.
 */
namespace Simulation
{
public class SimSeqHttpRequestGuildCreate : SimSeqHttpRequestBase
{
	/// <summary>
	/// Each setter pairs the stored value with a __set flag, and only flagged fields are added to
	/// the request, so untouched properties are omitted entirely.
	/// </summary>
	private string	__name;			bool __name__set;
	public string	name
	{
		get
		{
			return __name;
		}
		set
		{
			__name = value;
			__name__set = true;
		}
	}

	private string	__comment;			bool __comment__set;
	public string	comment
	{
		get
		{
			return __comment;
		}
		set
		{
			__comment = value;
			__comment__set = true;
		}
	}

	private int	__activity;			bool __activity__set;
	public int	activity
	{
		get
		{
			return __activity;
		}
		set
		{
			__activity = value;
			__activity__set = true;
		}
	}

	private int	__activeTime;			bool __activeTime__set;
	public int	activeTime
	{
		get
		{
			return __activeTime;
		}
		set
		{
			__activeTime = value;
			__activeTime__set = true;
		}
	}

	private int	__admission;			bool __admission__set;
	public int	admission
	{
		get
		{
			return __admission;
		}
		set
		{
			__admission = value;
			__admission__set = true;
		}
	}


	SimJsonGuildCreate __jsonResult;
	public SimJsonGuildCreate jsonResult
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
			return "/socialsv/game/guild/GuildCreate.do";
		}
	}
	
	protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
	{
		// Each assigned field is added under its own name as ToString text, e.g. admission 2
		// becomes "2"; unassigned fields add nothing.
		if ( __name__set )
		{
			httpRequest.AddField( "name", __name.ToString() );
		}
		if ( __comment__set )
		{
			httpRequest.AddField( "comment", __comment.ToString() );
		}
		if ( __activity__set )
		{
			httpRequest.AddField( "activity", __activity.ToString() );
		}
		if ( __activeTime__set )
		{
			httpRequest.AddField( "activeTime", __activeTime.ToString() );
		}
		if ( __admission__set )
		{
			httpRequest.AddField( "admission", __admission.ToString() );
		}
	}

	protected override object Deserialize( string __jsonText )
	{
		__jsonResult = SimJsonGuildCreateSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) );
		return __jsonResult;
	}


	DRAROTEC.SysCommandRequest request_;

	protected override void cmdDummyServer()
	{
		// The phase counter splits the dummy exchange in two: case 0 starts the dummy sequence and
		// bumps phase, and case 1 finishes with the result.
		switch ( phase )
		{
		case 0:
			WaitSequence( setupDummyServer_( new SimSeqDummyServerGuildCreate( this ) ) );
			phase++;
			break;
		case 1:
			// If lastRequest.result is not a SimJsonGuildCreate, the as cast yields null, so
			// GetResCode and GetResStatus return -1 and GetErrorMessage returns an empty string.
			__jsonResult = lastRequest.result as SimJsonGuildCreate;
			Done( __jsonResult );
			break;
		}
	}

	#region	/// ResultEntityInterface @implement

	/// <summary>
	/// Returns -1 until a result has been parsed or set, then the response's res.
	/// </summary>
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
