/*
 * Implements the native plugin calls on Android through Unity's Java bridge. Each Java object is
 * created on first use, cached in a field and reused until Dispose releases it. The location calls
 * hand the Java side the Unity object name "SysNativePlugin" and a callback method name, so
 * permission answers and position updates come back as messages to SysNativePlugin. FreeMemory
 * reports 0, and Log and LogFile do nothing.
 */
using UnityEngine;

namespace DRAROTEC
{
    public class SysNativeAndroid : SysNativePluginBase
    {
        /// <summary>
        /// Created lazily by the method that first needs it. Dispose releases it and sets it back
        /// to null, so a later call creates a fresh one.
        /// </summary>
        AndroidJavaObject runtime_;
        AndroidJavaObject logger_;
        AndroidJavaObject location_;

        public SysNativeAndroid()
        {
        }

        public override int TotalMemory()
        {
            // Unity reports system memory in megabytes, so multiplying by 1024 gives kilobytes,
            // e.g. 3072 MB becomes 3145728.
            return SystemInfo.systemMemorySize * 1024;
        }

        public override int FreeMemory()
        {
            return 0;
        }

        public override int UseMemory()
        {
            if (runtime_ == null)
            {
                runtime_ = new AndroidJavaObject("java.lang.Runtime");
            }

            return (int)runtime_.Call<long>("totalMemory") / 1024;
        }

        public override void Log(string log)
        {
        }

        public override void LogFile(string filename)
        {
        }

        public override void SaveLogs()
        {
            if (logger_ == null)
            {
                logger_ = new AndroidJavaObject("jp.co.dorbetor.sgn.util.Logger");
            }

            logger_.Call("SaveLogs");
        }

        public override bool HasPermissionGetLocation()
        {
            // getLocation returns the cached object, so this assignment only matters the first
            // time, when it creates the object.
            location_ = getLocation();
            bool result = location_.Call<bool>("HasPermission");
            SysDebug.Log("[Location:Android]HasPermissionGetLocation");

            return result;
        }

        public override void RequestPermissionGetLocation()
        {
            location_ = getLocation();
            // The two strings name the Unity object and the method the Java side answers to.
            // cbRequestPermissionGetLocation_ on SysNativePlugin then raises
            // requestPermissionResult with the answer. The answer arrives later, so nothing is
            // returned here.
            bool result = location_.Call<bool>("RequestPermission", "SysNativePlugin", "cbRequestPermissionGetLocation_");
            SysDebug.Log("[Location:Android]RequestPermissionGetLocation");
        }

        public override bool LocationStart()
        {
            location_ = getLocation();
            // Position updates arrive at SysNativePlugin.cbLocationChanged_ as "lon,lat" text,
            // which it parses and raises as locationChanged.
            bool result = location_.Call<bool>("Start", "SysNativePlugin", "cbLocationChanged_");
            SysDebug.Log("[Location:Android]LocationStart");

            return result;
        }

        public override void LocationStop()
        {
            location_ = getLocation();
            location_.Call("Stop");
            SysDebug.Log("[Location:Android]LocationStop");
        }
        
        /// <summary>
        /// Shared by all four location calls, so they all talk to one Java object until Dispose.
        /// </summary>
        AndroidJavaObject getLocation()
        {
            if (location_ == null)
            {
                location_ = new AndroidJavaObject("jp.co.dorbetor.sgn.util.LocationCheck");
            }

            return location_;
        }

        /// <summary>
        /// Each object is disposed once and its field is nulled, so calling Dispose again does
        /// nothing. Any later call creates new objects.
        /// </summary>
        public override void Dispose()
        {
            if (runtime_ != null)
            {
                runtime_.Dispose();
                runtime_ = null;
            }
            if (logger_ != null)
            {
                logger_.Dispose();
                logger_ = null;
            }
            if (location_ != null)
            {
                location_.Dispose();
                location_ = null;
            }
        }
    }
}
