/*
 * Builds the form fields for this request from up to ten optional values and parses the JSON reply
 * into SimJsonUpdateProfile. Each value is paired with a flag that its setter raises. Only values
 * assigned through their properties are sent, in a fixed order; unassigned ones are left out
 * rather than sent as empty or zero. cmdDummyServer is a two-phase step that replaces the network
 * call with SimSeqDummyServerUpdateProfile. The status getters fall back to -1 or an empty message
 * when no result is stored.
 */
using DRAROTEC;


namespace Simulation
{
	public class SimSeqHttpRequestUpdateProfile : SimSeqHttpRequestBase
	{
		/// <summary>
		/// Each value has a companion __set flag. The flag, not the value, decides whether the
		/// field is sent, so a degreeId of 0 is sent once assigned but skipped if never assigned.
		/// </summary>
		private	string	__userName;
		private	bool	__userName__set = false;
		private	int	__degreeId;
		private	bool	__degreeId__set = false;
		private	string	__comment;
		private	bool	__comment__set = false;
		private	string	__commentHelper;
		private	bool	__commentHelper__set = false;
		private	string	__commentFriend;
		private	bool	__commentFriend__set = false;
		private	string	__commentGuild;
		private	bool	__commentGuild__set = false;
		private	string	__battleComment;
		private	bool	__battleComment__set = false;
		private	string	__battleCommentPinch;
		private	bool	__battleCommentPinch__set = false;
		private	string	__battleCommentGearBurst;
		private	bool	__battleCommentGearBurst__set = false;
		private	string	__battleCommentDeath;
		private	bool	__battleCommentDeath__set = false;

		private	SimJsonUpdateProfile	__jsonResult;

		SysCommandRequest request_ = null;

		public	string	userName {
			get { return __userName; }
			set {
				__userName = value;
				__userName__set = true;
			}
		}
		public	int	degreeId {
			get { return __degreeId; }
			set {
				__degreeId = value;
				__degreeId__set = true;
			}
		}
		public	string	comment {
			get { return __comment; }
			set {
				__comment = value;
				__comment__set = true;
			}
		}
		public	string	commentHelper {
			get { return __commentHelper; }
			set {
				__commentHelper = value;
				__commentHelper__set = true;
			}
		}
		public	string	commentFriend {
			get { return __commentFriend; }
			set {
				__commentFriend = value;
				__commentFriend__set = true;
			}
		}
		public	string	commentGuild {
			get { return __commentGuild; }
			set {
				__commentGuild = value;
				__commentGuild__set = true;
			}
		}
		public	string	battleComment {
			get { return __battleComment; }
			set {
				__battleComment = value;
				__battleComment__set = true;
			}
		}
		public	string	battleCommentPinch {
			get { return __battleCommentPinch; }
			set {
				__battleCommentPinch = value;
				__battleCommentPinch__set = true;
			}
		}
		public	string	battleCommentGearBurst {
			get { return __battleCommentGearBurst; }
			set {
				__battleCommentGearBurst = value;
				__battleCommentGearBurst__set = true;
			}
		}
		public	string	battleCommentDeath {
			get { return __battleCommentDeath; }
			set {
				__battleCommentDeath = value;
				__battleCommentDeath__set = true;
			}
		}

		public SimJsonUpdateProfile jsonResult { get { return __jsonResult; } }

		protected override string url { get { return "/socialsv/game/option/UpdateProfile.do"; } }

		protected override void setupField_(SysHttpRequest httpRequest)
		{
			// Fields are added in this order, and only for flags raised by the setters. Assigning
			// null to a string property raises its flag, and ToString then throws. Example:
			// setting only comment and degreeId = 5 adds degreeId "5" followed by comment.
			if (__userName__set) httpRequest.AddField("userName", __userName.ToString());
			if (__degreeId__set) httpRequest.AddField("degreeId", __degreeId.ToString());
			if (__comment__set) httpRequest.AddField("comment", __comment.ToString());
			if (__commentHelper__set) httpRequest.AddField("commentHelper", __commentHelper.ToString());
			if (__commentFriend__set) httpRequest.AddField("commentFriend", __commentFriend.ToString());
			if (__commentGuild__set) httpRequest.AddField("commentGuild", __commentGuild.ToString());
			if (__battleComment__set) httpRequest.AddField("battleComment", __battleComment.ToString());
			if (__battleCommentPinch__set) httpRequest.AddField("battleCommentPinch", __battleCommentPinch.ToString());
			if (__battleCommentGearBurst__set) httpRequest.AddField("battleCommentGearBurst", __battleCommentGearBurst.ToString());
			if (__battleCommentDeath__set) httpRequest.AddField("battleCommentDeath", __battleCommentDeath.ToString());
		}

		protected override object Deserialize(string __jsonText)
		{
			// The parsed reply is stored before it is returned, so jsonResult and the status
			// getters see it.
			__jsonResult = SimJsonUpdateProfileSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase) {
			case 0:
// 疑似サーバー実行
				WaitSequence( setupDummyServer_(new SimSeqDummyServerUpdateProfile(this) ) );
				phase++;
				break;
			case 1:
				// A result of another type becomes null through the as cast, which makes
				// GetResCode and GetResStatus return -1.
				__jsonResult = lastRequest.result as SimJsonUpdateProfile;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode() { return (__jsonResult != null) ? __jsonResult.res : -1; }
		protected override string GetErrorMessage() { return (__jsonResult != null) ? __jsonResult.msg : string.Empty; }
		protected override int GetResStatus() { return (__jsonResult != null) ? __jsonResult.stat : -1; }
	}
}
