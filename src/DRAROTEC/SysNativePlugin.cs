using System;
using System.Globalization;
using System.Linq;

namespace DRAROTEC
{
    [UnityEngine.AddComponentMenu("DRAROTEC/NativePlugin")]
    public class SysNativePlugin : SysSingletonBase<SysNativePlugin>
    {
        static SysNativePluginBase pimpl;

        public static event Action<double, double> locationChanged;

        public static event Action didReceiveMemoryWarning;
        public static event Action<string> requestPermissionResult;

        public static int TotalMemory()
        {
            initialize_();
            return pimpl.TotalMemory();
        }

        public static int FreeMemory()
        {
            initialize_();
            return pimpl.FreeMemory();
        }

        public static int UseMemory()
        {
            initialize_();
            return pimpl.UseMemory();
        }

        public static void Log(string log)
        {
            initialize_();
            pimpl.Log(log);
        }

        public static void LogFile(string filename)
        {
            initialize_();
            pimpl.LogFile(filename);
        }

        public static void SaveLogs()
        {
            initialize_();
            pimpl.SaveLogs();
        }

        public static bool HasPermissionGetLocation()
        {
            initialize_();

            SysDebug.Log("[Location]HasPermissionGetLocation");

            return pimpl.HasPermissionGetLocation();
        }

        public static void RequestPermissionGetLocation()
        {
            initialize_();

            SysDebug.Log("[Location]RequestPermissionGetLocation");

            pimpl.RequestPermissionGetLocation();
        }

        public static bool LocationStart()
        {
            initialize_();

            SysDebug.Log("[Location]LocationStart");

            return pimpl.LocationStart();

        }

        public static void LocationStop()
        {
            initialize_();

            SysDebug.Log("[Location]LocationStop");
            pimpl.LocationStop();
        }

        void cbLocationChanged_(string message)
        {
            SysDebug.Log("[Location]msg={0}", message);

            double[] pos = message.Split(',').Select(p=>double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
            SysDebug.Log("[Location]lon={0},lat={1}", pos[0], pos[1]);
            if (locationChanged != null) {
                locationChanged(pos[0], pos[1]);
            }
        }

        void cbDidReceiveMemoryWarning_()
        {
            SysDebug.Log("[DidReceiveMemoryWarning]");

            if (didReceiveMemoryWarning != null)
            {
                didReceiveMemoryWarning();
            }
        }

        void cbRequestPermissionGetLocation_(string permission)
        {
            SysDebug.Log("[RequestPermissionResult]");

            if (requestPermissionResult != null)
            {
                requestPermissionResult(permission);
            }
        }

        protected override void OnSingletonAwake()
        {
            initialize_();
            didReceiveMemoryWarning += SysResourceRequestPool.PurgeCache;
        }

        protected override void OnSingletonDestroy()
        {
            didReceiveMemoryWarning -= SysResourceRequestPool.PurgeCache;
            LocationStop();
            release_();
        }

        static void initialize_()
        {
            if (pimpl != null) return;

            {
                #if UNITY_IPHONE
                pimpl = new SysNativeIOS();
                #elif UNITY_ANDROID
                pimpl = new SysNativeAndroid();
                #else
                pimpl = new SysNativePluginDesktop();
                #endif
            }
        }

        static void release_()
        {
            if (pimpl == null) return;
            pimpl.Dispose();
            pimpl = null;
        }
    }
}
