/*
 * Converts between numeric pen IDs and serial strings through a native library, and builds an ID
 * from a byte array ordered most significant byte first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace GALBETEC.Common.Utility
{
    class PenIDConverter
    {        
        [DllImport("afp_convert_penid.dll",EntryPoint="penIdToSerial")]
        private static extern uint penIdToSerial(UInt64 iullId, StringBuilder serial, uint dwDuration);
        [DllImport("afp_convert_penid.dll", EntryPoint = "penSerialToId")]
        private static extern uint penSerialToId(string serial, ref UInt64 dwDuration);
        
        public static string IDToSerial(UInt64 id)
        {
            string pSerial;

            StringBuilder strBuff = new StringBuilder(256);
            // The buffer's capacity of 256 is passed as the size the native call may fill. Its
            // return code is ignored, so the result is whatever text the buffer holds afterwards.
            uint iDurateion = (uint)strBuff.Capacity;

            penIdToSerial(id, strBuff, iDurateion);

            pSerial = strBuff.ToString();

            return pSerial;
        }

        public static UInt64 SerialToID(String serial)
        {
            UInt64 penid = 0;

            // The return code is ignored; penid stays 0 unless the native call writes it.
            penSerialToId(serial, ref penid);
            
            return penid;
        }

        public static UInt64 ByteToPenID(byte[] bPenid)
        {

            List<byte> penid = new List<byte>(bPenid);

            // Reversing treats the input as big-endian on a little-endian machine. For example,
            // eight bytes ending in 0x01 give 1. Fewer than eight bytes makes BitConverter throw;
            // with more, only the input's last eight bytes are used.
            penid.Reverse();

            return BitConverter.ToUInt64(penid.ToArray(), 0);
        }

    }
}
