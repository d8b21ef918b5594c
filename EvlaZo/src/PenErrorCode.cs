/*
 * Fixed integer codes for pen error conditions, numbered in sequence from zero upward.
 */
namespace EvlaZo
{
    public enum PenErrorCode
    {        
        ERROR_UNSUPPORTED_PID = 0,

        ERROR_UNSUPPORTED_HID_VERSION = 1,

        ERROR_TOO_MANY_PENS = 2,

        ERROR_ERASER_TOO_MANY_PAD_ACTIVATED = 3,

        ERROR_INVALID_PEN_CONFIG = 4,

        ERROR_INVALID_HOST_CONFIG = 5,

        ERROR_HOST_EVENT_QUEUE_OUT_OF_MEMORY = 6,
    }
}
