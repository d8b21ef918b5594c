/*
 * Pen tip kinds used to key the eraser vertex queries.
 */
namespace EvlaZo
{
    
    public enum PenTipType
    {
        
        UNKNOWN = 0,

        BALLPOINT = 1,

        MARKER = 2,

        ERASER_PAD_LARGE = 3,

        ERASER_PAD_SMALL = 4,
    }
}
