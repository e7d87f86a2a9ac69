/*
 * Reads result codes from command requests: 0 means success and any other code means failure. A
 * target that is not a SimSeqHttpRequestBase logs an error and returns -1, so it counts as a
 * failure.
 */
using DRAROTEC;

namespace Simulation {
    public class SimHttpUtil {
        public static bool	IsSuccess(SysCommandRequest request) {
            return	GetResCode (request) == 0;
        }

        public static bool	IsFail(SysCommandRequest request) {
            return	!IsSuccess (request);
        }

		public static int	GetResCode(SysCommandRequest request) {
			SimSeqHttpRequestBase	httpRequest = request.target as SimSeqHttpRequestBase;
			if (httpRequest == null) {
				SysDebug.LogError ("{0} is not HttpRequest", request.target.GetType ().Name);
				return	-1;
			}

			return	httpRequest.resCode;
		}

        public static bool IsBan(int resCode) {
            // Integer division gives the code's category, so codes from 190000 to 199999 count as
            // a ban; for example, 190123 / 10000 = 19.
            int category = resCode / 10000;
            return category == 19;
        }
    }
}
