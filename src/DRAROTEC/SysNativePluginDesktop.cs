/*
 * Desktop version of the plugin. The memory queries report 0 and location starts nothing, while a
 * permission request gets an immediate refusal. Log appends lines to a UTF-8 file that LogFile
 * opens, and messages logged before LogFile are dropped. Dispose closes the file.
 */
using System.IO;
using System.Text;
using UnityEngine;

namespace DRAROTEC
{
    /// <summary>
    /// Desctop用プラグイン
    /// </summary>
    public class SysNativePluginDesktop : SysNativePluginBase
    {
        StreamWriter streamWriter_;

        public SysNativePluginDesktop()
        {
        }

        public override int TotalMemory()
        {
            return 0;
        }

        public override int FreeMemory()
        {
            return 0;
        }

        public override int UseMemory()
        {
            return 0;
        }

        public override void Log(string log)
        {
            // Until LogFile has opened a writer, messages are silently discarded.
            if (streamWriter_ == null) return;
            streamWriter_.WriteLine(log);
            // Flushing after each line keeps the file current with every message logged so far.
            streamWriter_.Flush();
        }

        /// <summary>
        /// A desktop has no location service: the request is answered at once, refused, the way a
        /// device answers it (to the object named "SysNativePlugin").
        /// </summary>
        public override void RequestPermissionGetLocation()
        {
            GameObject plugin = GameObject.Find("SysNativePlugin");
            if (plugin != null)
            {
                plugin.SendMessage("cbRequestPermissionGetLocation_", "-1");
            }
        }

        public override void LogFile(string filename)
        {
            // Only the first call opens a file, and later calls keep writing to that first file.
            // The false argument overwrites any existing file instead of appending.
            if (streamWriter_ != null) return;
            streamWriter_ = new StreamWriter(filename, false, Encoding.UTF8);
        }

        public override void Dispose()
        {
            if (streamWriter_ != null)
            {
                // Nulling the writer turns later Log calls into no-ops and lets LogFile open a new
                // file.
                streamWriter_.Close();
                streamWriter_ = null;
            }
        }
    }

}
