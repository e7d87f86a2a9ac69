/*
 * Formation-change request sequence. setupField_ adds userId and position as fields only once they
 * are assigned, and the request goes to the GvGChangeFormation.do path. Deserialize parses the
 * reply into jsonResult. In dummy-server mode, cmdDummyServer takes the result from
 * SimSeqDummyServerGvGChangeFormation instead.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestGvGChangeFormation : SimSeqHttpRequestBase
	{
		public int userId {
			get { return __userId; }
			// The flag records assignment, so setting 0 still sends "0", while a never-assigned
			// value sends no field at all.
			set { __userId = value; __userId__set = true; }
		}
		private int __userId;
		private bool __userId__set;
	
		public int position {
			get { return __position; }
			set { __position = value; __position__set = true; }
		}
		private int __position;
		private bool __position__set;
	
		public SimJsonGvGChangeFormation jsonResult { get { return __jsonResult; } }
		private SimJsonGvGChangeFormation __jsonResult;
	
		private SysCommandRequest request_;
	
		override protected string url { get {
			return @"/socialsv/game/gvg/GvGChangeFormation.do";
		} }
	
		override protected void setupField_( SysHttpRequest httpRequest )
		{
			if ( __userId__set ) {
				httpRequest.AddField( "userId", __userId.ToString() );
			}
			if ( __position__set ) {
				httpRequest.AddField( "position", __position.ToString() );
			}
		}
	
		override protected object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonGvGChangeFormationSerializer.DeserializeJsonReader( new SysJsonReader( __jsonText ) );
			return __jsonResult;
		}
	
		override protected void cmdDummyServer()
		{
			switch ( phase ) {
				case 0:
					WaitSequence( setupDummyServer_( new SimSeqDummyServerGvGChangeFormation( this ) ) );
					phase++;
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonGvGChangeFormation;
					Done( __jsonResult );
					break;
			}
		}
	
		/// <summary>
		/// Before any result exists, or when the dummy result is not a SimJsonGvGChangeFormation,
		/// code and status report -1 and the message is empty.
		/// </summary>
		override protected int GetResCode() { return __jsonResult != null ? __jsonResult.res : -1; }
		override protected string GetErrorMessage() { return __jsonResult != null ? __jsonResult.msg : string.Empty; }
		override protected int GetResStatus() { return __jsonResult != null ? __jsonResult.stat : -1; }
	}
}
