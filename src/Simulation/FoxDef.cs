/*
 * Holds fixed event tags for tracking registration, tutorial, purchase and stage-complete events;
 * two events also carry a string event name.
 */
namespace Simulation
{
    /// <summary>
    /// Foxengine.
    /// </summary>
    public class FoxDef
    {
        //	アプリリリース時にタグ(64bit)の下位32bitを指定して下さい
        //	タグ(64bit)は上位32bitがタグの種別になります。

        // LTV用イベントタグ
        public const int LTVTAG_REGISTRATION = 5286;
        public const int LTVTAG_TUTORIAL_BEGIN = 5287;
        public const int LTVTAG_TUTORIAL_END = 5288;
        /// <summary>
        /// Each string name belongs to the same event as the integer tag on the line above it.
        /// </summary>
        public const string EVENTTAG_TUTORIAL_END = "TUTORIAL_END_ANDROID";
        public const int LTVTAG_IN_APP_PURCHASE = 5289;
        public const int LTVTAG_STAGE_COMPLETE = 5290;
        public const string EVENTTAG_STAGE_COMPLETE = "STAGE_COMPLETE_ANDROID";
    }
}
