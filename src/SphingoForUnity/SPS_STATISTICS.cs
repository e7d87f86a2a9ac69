using System.Text;

namespace SphingoForUnity
{
    public unsafe partial struct SPS_STATISTICS
    {
        /// <summary>
        /// The library's recent errors, newest first, and the last socket layer error, as one
        /// text for the error logs.
        /// </summary>
        public string ToErrorString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SplErrHistry :");
            for (int i = 0; i < 8 && SplErrHistry[i] != 0; i++)
            {
                sb.Append(" ").Append(((SPE_ERRCODE)SplErrHistry[i]).ToString());
            }
            sb.Append("\n");
            sb.AppendFormat("SifLastErr   : {0}\n", SifLastErr.ErrNo);
            return sb.ToString();
        }
    }
}
