/*
 * The native stand-ins in stubs/native (libuser32.so, libafp_convert_penid.so) answer the suite's
 * DllImports under Mono. The declarations below are the callers' own, copied exactly, while
 * their assemblies are not in the build yet: 002 Common/Utility/PenIDConverter.cs and 001
 * ZCanvas.cs (clearMouseEvent).
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PenSuite.Tests
{
    public class NativeStubsTests
    {
        [DllImport("afp_convert_penid.dll",EntryPoint="penIdToSerial")]
        private static extern uint penIdToSerial(UInt64 iullId, StringBuilder serial, uint dwDuration);
        [DllImport("afp_convert_penid.dll", EntryPoint = "penSerialToId")]
        private static extern uint penSerialToId(string serial, ref UInt64 dwDuration);

        [DllImport("user32.dll", EntryPoint = "PeekMessage", SetLastError = true)]
        private static extern bool PeekMessage(ref MSG lpMsg, int hwnd, int wMsgFilterMin, int wMsgFilterMax, PeekMsgOption wRemoveMsg);
        enum PeekMsgOption { PM_NOREMOVE = 0x0000, PM_REMOVE = 0x0001 }
        struct MSG { public int HWnd; public int Msg; public int WParam; public int LParam; public int Time; public POINTAPI Pt; }
        struct POINTAPI { public int x; public int y; }
        private const int WM_MOUSEFIRST = 0x0200;
        private const int WM_MOUSELAST = 0x0209;

        [DllImport("user32.dll")]
        private static extern bool SetCursorPos(int x, int y);
        [DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, int dx, int dy, uint dwData, UIntPtr dwExtraInfo);
        [DllImport("user32.dll")]
        private static extern IntPtr GetMessageExtraInfo();

        [Fact]
        public void PenIDConverter_SerialOfAnIdReadsBackAsTheId()
        {
            // PenIDConverter.IDToSerial, then SerialToID.
            const ulong id = 0x8123456789ABCDEF;
            StringBuilder strBuff = new StringBuilder(256);
            penIdToSerial(id, strBuff, (uint)strBuff.Capacity);
            string serial = strBuff.ToString();
            ulong penid = 0;
            penSerialToId(serial, ref penid);

            Assert.NotEqual("", serial);
            Assert.Equal(id, penid);
        }

        [Fact]
        public void ZCanvas_clearMouseEvent_Returns()
        {
            MSG tmp_msg = new MSG();
            while (PeekMessage(ref tmp_msg, 0, WM_MOUSEFIRST, WM_MOUSELAST, PeekMsgOption.PM_REMOVE)) ;
        }

        [Fact]
        public void InjectedPointerMoves_MoveTheXPointer_AndMarkTheirExtraInfo()
        {
            Assert.True(SetCursorPos(123, 77));
            Assert.Equal(new Point(123, 77), Cursor.Position);

            // MOUSEEVENTF_MOVE | MOUSEEVENTF_ABSOLUTE: a quarter across, half down the screen.
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            mouse_event(0x8001, 65536 / 4, 65536 / 2, 0, (UIntPtr)0x5A5A);
            Assert.Equal(new Point(screen.Width / 4, screen.Height / 2), Cursor.Position);
            Assert.Equal((IntPtr)0x5A5A, GetMessageExtraInfo());
        }
    }
}
