/*
 * The native stand-ins in stubs/native (libuser32.so, libafp_convert_penid.so) answer the suite's
 * DllImports under Mono: 002 PenIDConverter (afp_convert_penid) and 001 ZCanvas.clearMouseEvent
 * (PeekMessage) through their own code, and the pointer moves that calrivex.MouseControl injects.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using calrivex.DesktopAdapter;
using GALBETEC.Common.Utility;
using Xunit;

namespace PenSuite.Tests
{
    public class NativeStubsTests
    {
        [DllImport("user32.dll")]
        private static extern bool SetCursorPos(int x, int y);
        [DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, int dx, int dy, uint dwData, UIntPtr dwExtraInfo);
        [DllImport("user32.dll")]
        private static extern IntPtr GetMessageExtraInfo();

        [Fact]
        public void PenIDConverter_SerialOfAnIdReadsBackAsTheId()
        {
            const ulong id = 0x8123456789ABCDEF;
            string serial = PenIDConverter.IDToSerial(id);

            Assert.NotEqual("", serial);
            Assert.Equal(id, PenIDConverter.SerialToID(serial));
        }

        [Fact]
        public void ZCanvas_clearMouseEvent_Returns()
        {
            using (ZCanvas canvas = new ZCanvas())
            {
                canvas.clearMouseEvent();
            }
        }

        [Fact]
        public void InjectedPointerMoves_MoveTheXPointer_AndMarkTheirExtraInfoUntilItMovesElsewhere()
        {
            Assert.True(SetCursorPos(123, 77));
            Assert.Equal(new Point(123, 77), Cursor.Position);

            // MOUSEEVENTF_MOVE | MOUSEEVENTF_ABSOLUTE: a quarter across, half down the screen.
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            mouse_event(0x8001, 65536 / 4, 65536 / 2, 0, (UIntPtr)0x5A5A);
            Assert.Equal(new Point(screen.Width / 4, screen.Height / 2), Cursor.Position);
            Assert.Equal((IntPtr)0x5A5A, GetMessageExtraInfo());

            // Moved by something else (as a real mouse would): input is no longer the injected one.
            Cursor.Position = new Point(10, 10);
            Assert.Equal(IntPtr.Zero, GetMessageExtraInfo());
        }
    }
}
