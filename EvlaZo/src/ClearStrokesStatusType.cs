/*
 * Two fixed integer outcomes for clearing strokes, ordered zero then one.
 */
namespace EvlaZo
{
    
    public enum ClearStrokesStatusType
    {
        
        STROKES_CLEARED_OK = 0,

        STROKES_NOT_CLEARED = 1,
    }
}
