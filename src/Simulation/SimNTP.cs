/*
 * Fetches the current server time synchronously from the URL in SysBuildSetting.ntpServer and
 * reports it through a callback as local time. The response body is read whole and walked as JSON
 * tokens until the object ends. The st value is corrected by half the measured round trip before
 * conversion. A WebException gives the callback null, and a body without an st key returns without
 * calling it.
 */
using System;
using System.Net;
using System.IO;
using DRAROTEC;

namespace Simulation
{
    public class SimNTP
    {
        private static string NTP_URL { get { return SysBuildSetting.ntpServer; } }

        //サーバから日時を取得する
        public void GetTimestamp(Action<DateTime?> callback)
        {
            try
            {
                // The start time is taken before the request, so the request and the full read
                // both count toward the round trip.
                long preT = DateTime.Now.Timestamp();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(NTP_URL);
                string jsonStr;
                using(HttpWebResponse response = (HttpWebResponse)wr.GetResponse())
                using(Stream stream = response.GetResponseStream())
                using(StreamReader sr = new StreamReader(stream))
                {
                    jsonStr = sr.ReadToEnd();
                }

                SysJsonReader reader = new SysJsonReader(jsonStr);
                while(true)
                {
                    SysJsonToken rootToken = reader.GetToken();
                    
                    if(rootToken.type == SysJsonToken.Type.ObjectBegin)
                    {
                        continue;
                    }
                    else if(rootToken.type == SysJsonToken.Type.ObjectEnd)
                    {

                        break;
                    }
                    else if(rootToken.type == SysJsonToken.Type.End)
                    {
                        break;
                    }
                    string paramKey = rootToken.GetString();
                    switch(paramKey)
                    {
                        case "st":
                        {
                            // Half the elapsed time is added to the server stamp, which is read as
                            // seconds since the Unix epoch in UTC: a request sent at 100 and read
                            // at 104, with server st 1000, gives 1002.
                            double rt = (DateTime.Now.Timestamp() - preT) / 2.0;
                            double st = reader.GetToken().GetLong() + rt;
                            DateTime GMT = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            DateTime UTC = GMT.AddSeconds(st);
                            // The callback runs on the calling thread inside the token loop, and
                            // parsing continues after it returns.
                            callback(UTC.ToLocalTime());
                            break;
                        }
                    }
                }
            }
            catch(WebException ex)
            {
                Exception e = ex;
                // The callback is called once, after walking the exception chain.
                while(e != null)
                {
                    e = e.InnerException;
                }
                callback(null);
            }
        }
    }
}
