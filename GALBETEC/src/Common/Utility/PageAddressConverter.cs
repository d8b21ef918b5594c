/*
 * Splits a 64-bit page address into fields by mask and shift: series in bits 52–63, segment in
 * 40–51, shelf in 24–39, book in 12–23 and page in 0–11. getPageAddress joins segment, shelf, book
 * and page with dots and leaves out the series.
 */
namespace GALBETEC.Common.Utility
{
    class PageAddressConverter
    {
        private static int SERIES_BITPOS = 52;
        private static int SEGMENT_BITPOS = 40;
        private static int SHELF_BITPOS = 24;
        private static int BOOK_BITPOS = 12;

        private static ulong PA_MASK_GETSERIES  = 0XFFF0000000000000;
        private static ulong PA_MASK_GETSEGMENT = 0X000FFF0000000000;
        private static ulong PA_MASK_GETSHELF   = 0X000000FFFF000000;
        private static ulong PA_MASK_GETBOOK    = 0X00000000FFF000; 
        private static ulong PA_MASK_GETPAGE    = 0X0000000000000FFF;

        
        public static int PA_GET_SERIES(ulong pa)
        {
            // The largest result is 4095 (12 bits), so the int cast cannot overflow; bit 52 alone
            // gives series 1.
            int val = (int)((pa & PA_MASK_GETSERIES) >> SERIES_BITPOS);
            return val;
        }

        public static int PA_GET_SEGMENT(ulong pa)
        {
            int val = (int)((pa & PA_MASK_GETSEGMENT) >> SEGMENT_BITPOS);
            return val;
        }
        
        public static int PA_GET_SHELF(ulong pa)
        {
            int val = (int)((pa & PA_MASK_GETSHELF) >> SHELF_BITPOS);
            // The shelf field is 16 bits wide, so it ranges up to 65535, unlike the 12-bit fields.
            return val;
        }

        public static int PA_GET_BOOK(ulong pa)
        {
            int val = (int)((pa & PA_MASK_GETBOOK) >> BOOK_BITPOS);
            return val;
        }
        
        public static int PA_GET_PAGE(ulong pa)
        {
            int val = (int)(pa & PA_MASK_GETPAGE);
            return val;
        }

        public static string getPageAddress(ulong pa)
        {
            return PA_GET_SEGMENT(pa) + "." + PA_GET_SHELF(pa) + "." + PA_GET_BOOK(pa) + "." + PA_GET_PAGE(pa);
        }

    }
}
