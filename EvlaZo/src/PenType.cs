/*
 * Fixed integer codes for pen models, numbered from zero.
 */
namespace EvlaZo
{
    
    public enum PenType
    {
        DP_201 = 0,

        DP_301 = 1,

        ADP_301 = 2,

        ADP_501 = 3,

        ADE_511 = 4,

        ADP_103 = 5,

        ADP_601 = 6,
    }
}
