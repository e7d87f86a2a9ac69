/*
 * Defines the plugin interface with harmless defaults: memory queries return 0,
 * HasPermissionGetLocation and LocationStart return false, and the other calls do nothing.
 * SysNativePlugin chooses one subclass at compile time for the platform and forwards its static
 * calls to it, so a subclass overrides only what its platform supports.
 */
using System;

namespace DRAROTEC
{
    /// <summary>
    /// プラグイン
    /// </summary>
    public class SysNativePluginBase : IDisposable
    {

        public SysNativePluginBase()
        {
        }

        public virtual int TotalMemory()
        {
            return 0;
        }

        public virtual int FreeMemory()
        {
            return 0;
        }

        public virtual int UseMemory()
        {
            return 0;
        }

        public virtual void Log(string log)
        {
        }

        public virtual void LogFile(string filename)
        {
        }

        public virtual void SaveLogs()
        {
            
        }

        public virtual bool HasPermissionGetLocation()
        {
            return false;
        }

        public virtual void RequestPermissionGetLocation()
        {
        }

        public virtual bool LocationStart()
        {
            return false;
        }
        
        public virtual void LocationStop()
        {
        }
       
        /// <summary>
        /// Called by SysNativePlugin.release_ just before it drops the instance.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
