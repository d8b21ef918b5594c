/*
 * Pen MMI actions passed to SetPenMMI, whose declaration order differs from their numeric order.
 */
namespace EvlaZo
{
    public enum PenMMIActionType
    {
        ALL_OFF = 0,

        STEADY_GREEN_ON = 1,

        STEADY_RED_ON = 2,

        SIGNAL_OK = 16,

        SIGNAL_ERROR = 17,

        STEADY_YELLOW_ON = 3,

        /// <summary>
        /// Each PULSE value is the STEADY value of the same colour plus 128, so green 1 becomes
        /// 129.
        /// </summary>
        PULSE_GREEN_ON = 129,

        PULSE_RED_ON = 130,

        PULSE_YELLOW_ON = 131,

        HOST_CONTROLLED_OFF = 255,
    }
}
