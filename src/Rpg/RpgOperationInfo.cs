/*
 * Describes one recognized input: its type, the button number, and the gear burst button currently
 * held by a long tap.
 */
namespace Rpg
{
    /// <summary>
    /// オペレーション情報.
    /// </summary>
    public class RpgOperationInfo
    {
        public RpgOperationInfo()
        {
        }
        /// <summary>
        /// None and NoKey are shared instances reused on every idle frame, so changing a field on
        /// them affects every holder.
        /// </summary>
        public static readonly RpgOperationInfo None = new RpgOperationInfo
                                                           {
                                                               type = RpgOperationType.None
                                                           };

        public static readonly RpgOperationInfo NoKey = new RpgOperationInfo
                                                            {
                                                                type = RpgOperationType.NoKey
                                                            };

        /// <summary>
        /// オペレーションのタイプ.
        /// </summary>
        public RpgOperationType type;

        /// <summary>
        /// ボタン番号.
        /// </summary>
        public int buttonNo;

        public int longTapGearBurstButton;

    }
}
