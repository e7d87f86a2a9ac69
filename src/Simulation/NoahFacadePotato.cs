/*
 * Supplies the Noah facade with a consumer key, secret key and action ID chosen for the running
 * platform by overriding its three virtual properties. Start records Application.platform in
 * m_platform and then calls the base Start. Each property switches on that field. iPhone players
 * get the iOS constants, Android players get the Android constants, and every other platform gets
 * an empty string.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    //----------------------------------------------------------------
    /// <summary>
    /// Noah独自のキー情報
    /// </summary>
    //----------------------------------------------------------------
    public class NoahFacadePotato : SysNoahFacade 
    {   
        /// <summary>
        /// Holds the enum's default value until Start runs. That value matches neither case, so
        /// before Start every property returns string.Empty.
        /// </summary>
        private RuntimePlatform m_platform;

        /// <summary>
        /// Returned only when m_platform is IPhonePlayer.
        /// </summary>
        readonly string NOAH_IOS_CONSUMER_KEY       = "YOUR_NOAH_IOS_CONSUMER_KEY";
        readonly string NOAH_IOS_SECRET_KEY         = "YOUR_NOAH_IOS_SECRET_KEY";
        readonly string NOAH_IOS_ACTION_ID          = "YOUR_NOAH_IOS_ACTION_ID";
      
      
        /// <summary>
        /// Returned only when m_platform is Android.
        /// </summary>
        readonly string NOAH_ANDROID_CONSUMER_KEY   = "YOUR_NOAH_ANDROID_CONSUMER_KEY";
        readonly string NOAH_ANDROID_SECRET_KEY     = "YOUR_NOAH_ANDROID_SECRET_KEY";
        readonly string NOAH_ANDROID_ACTION_ID      = "YOUR_NOAH_ANDROID_ACTION_ID";
        
        
        //----------------------------------------------------------------
        // NoahデータはプロパティがNativeのため全て仮想関数にしてオーバーライドしている
        //----------------------------------------------------------------
        public override string Consumer_key 
        {
            get 
            {
                switch (m_platform) {
                case RuntimePlatform.IPhonePlayer :
                    return NOAH_IOS_CONSUMER_KEY;
                case RuntimePlatform.Android :
                    return NOAH_ANDROID_CONSUMER_KEY;
                default :
                    // Editor and desktop players land here, so they see empty keys.
                    return string.Empty;
                }
            }
        }
        public override string Secret_key 
        {
            get 
            {
                switch (m_platform) {
                case RuntimePlatform.IPhonePlayer :
                    return NOAH_IOS_SECRET_KEY;
                case RuntimePlatform.Android :
                    return NOAH_ANDROID_SECRET_KEY;
                default :
                    return string.Empty;
                }
            }
        }       
        public override string Action_id 
        {
            get 
            {
                switch (m_platform) {
                case RuntimePlatform.IPhonePlayer :
                    return NOAH_IOS_ACTION_ID;
                case RuntimePlatform.Android :
                    return NOAH_ANDROID_ACTION_ID;
                default :
                    return string.Empty;
                }
            }
        }
        
        
        protected override void Start() 
        {
            
            // Set before base.Start, so anything the base would read through these properties
            // during its own start-up already sees the real platform.
            this.m_platform = Application.platform;
            
            base.Start();
        }       
    }
}
