/*
 * Sends the guild config request to a fixed path, adding only those of name, comment, activity,
 * activeTime and admission that were assigned. Deserialize turns the response text into a
 * SimJsonGuildConfig kept in __jsonResult, which jsonResult and the code, message and status
 * methods read. In dummy-server mode, cmdDummyServer starts a SimSeqDummyServerGuildConfig in
 * phase 0 and reads lastRequest.result in phase 1.
 */
namespace Simulation
{
public class SimSeqHttpRequestGuildConfig : SimSeqHttpRequestBase
{
	/// <summary>
	/// Each setter also raises its __set flag, so assigning any value, even 0 or an empty string,
	/// marks that field to be sent.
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


	SimJsonGuildConfig __jsonResult;
	public SimJsonGuildConfig jsonResult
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
			return "/socialsv/game/guild/GuildConfig.do";
		}
	}
	
	protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
	{
		// Fields are added in a fixed order, each as its value's ToString text; for the int fields
		// that is the number, so activity 3 is sent as "3".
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
		__jsonResult = SimJsonGuildConfigSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) );
		return __jsonResult;
	}


	DRAROTEC.SysCommandRequest request_;

	protected override void cmdDummyServer()
	{
		// Phase 0 starts the dummy server sequence and advances phase so that the next call takes
		// case 1; any other phase value does nothing.
		switch ( phase )
		{
		case 0:
			WaitSequence( setupDummyServer_( new SimSeqDummyServerGuildConfig( this ) ) );
			phase++;
			break;
		case 1:
			// The as cast leaves __jsonResult null when the result is missing or of another type,
			// and the methods below then report -1 and an empty message.
			__jsonResult = lastRequest.result as SimJsonGuildConfig;
			Done( __jsonResult );
			break;
		}
	}

	#region	/// ResultEntityInterface @implement

	/// <summary>
	/// -1 signals that no parsed result is held; otherwise the response's res is returned.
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
