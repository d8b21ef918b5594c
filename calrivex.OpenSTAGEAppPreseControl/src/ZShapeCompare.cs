/*
 * Sort orders for the shape lists of ZShapeController: by creation index, and by pen ID with the
 * creation index breaking ties, so shapes stay in drawing order within each pen.
 */
using System;
using calrivex.OpenSTAGEControl;

#if DESKTOP_ADAPTER
namespace calrivex.DesktopAdapter
#else
namespace calrivex.OpenSTAGEAppPreseControl
#endif
{
    public static class ZShapeCompare
    {
        public static int CompareByIndex(ZShape a, ZShape b)
        {
            return a.shapeIndex.CompareTo(b.shapeIndex);
        }

        public static int CompareByPen(ZShape a, ZShape b)
        {
            int ret = string.CompareOrdinal(a.penID, b.penID);
            return ret != 0 ? ret : CompareByIndex(a, b);
        }
    }
}
