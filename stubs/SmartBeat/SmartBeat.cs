// Stand-in for the SmartBeat crash-report SDK: there is no crash-report service here; the user id,
// extra data and the last breadcrumb are only kept in memory.
using System.Collections.Generic;

namespace SmartBeat
{
	public static class SmartBeat
	{
		static string userId_;
		static readonly Dictionary<string, string> extraData_ = new Dictionary<string, string>();
		static string lastBreadcrumb_;

		public static void setUserId(string userId) { userId_ = userId; }

		public static void addExtraData(string key, string value) { extraData_[key] = value; }

		public static void leaveBreadcrumb(string breadcrumb) { lastBreadcrumb_ = breadcrumb; }
	}
}
