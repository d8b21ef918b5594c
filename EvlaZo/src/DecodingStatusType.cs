/*
 * Fixed integer codes for decoding outcomes, starting at zero for failure.
 */
namespace EvlaZo
{
    
    public enum DecodingStatusType
    {
        
        DECODE_FAILED = 0,

        LOCKED_SEGMENT = 1,

        NON_EVMETIX_PAPER = 2,

        FRAME_SKIPPED = 3,
    }
}
