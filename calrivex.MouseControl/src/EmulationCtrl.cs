using System;
using System.Runtime.InteropServices;

namespace calrivex.MouseControl
{
    /// <summary>
    /// OS mouse and keyboard input for the pens, and the window messages an adapter sends to the
    /// core (received by MainCoreForm.WndProc). Injected input carries EMULATION_EXTRAINFO, so
    /// GetMessageExtraInfo tells it from the real mouse.
    /// </summary>
    public static class EmulationCtrl
    {
        #region 定数
        /// <summary>dwExtraInfo of every input injected here</summary>
        internal const int EMULATION_EXTRAINFO = 0x4F53;

        private const uint MOUSEEVENTF_MOVE = 0x0001;
        private const uint MOUSEEVENTF_LEFTDOWN = 0x0002;
        private const uint MOUSEEVENTF_LEFTUP = 0x0004;
        private const uint MOUSEEVENTF_RIGHTDOWN = 0x0008;
        private const uint MOUSEEVENTF_RIGHTUP = 0x0010;
        private const uint KEYEVENTF_KEYUP = 0x0002;

        private const uint WM_CLOSE = 0x0010;
        private const uint WM_SYSCOMMAND = 0x0112;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_RESTORE = 0xF120;
        private const uint WM_BRING_TO_BACK = 0x0401;
        private const uint WM_ADAPTER_LOAD = 0x8001;
        /// <summary>lParam that turns minimize / restore / close into disable / enable / mouse mode, and marks
        /// WM_BRING_TO_BACK as the adapter's (Mono uses the same number for pointer-enter)</summary>
        private const int CORE_MSG_LPARAM = -1;
        /// <summary>Window property the core sets on its window at WM_CREATE</summary>
        private const string CORE_WINDOW_PROPERTY = "OpenSTAGE_CORE_STARTED_WINDOW_PROPERTY";

        private const int SW_SHOW = 5;
        #endregion

        #region マウス
        /// <summary>
        /// Extra information of the current input message.
        /// </summary>
        /// <returns>0 for the real mouse, non-zero for input injected by the emulation</returns>
        public static int GetMessageExtraInfo()
        {
            return User32.GetMessageExtraInfo().ToInt32();
        }

        public static void MouseMove(int x, int y)
        {
            User32.SetCursorPos(x, y);
            MouseEvent(MOUSEEVENTF_MOVE);
        }

        public static void LButtonDown(int x, int y)
        {
            User32.SetCursorPos(x, y);
            MouseEvent(MOUSEEVENTF_LEFTDOWN);
        }

        public static void LButtonUp(int x, int y)
        {
            User32.SetCursorPos(x, y);
            MouseEvent(MOUSEEVENTF_LEFTUP);
        }

        public static void RButtonDown(int x, int y)
        {
            User32.SetCursorPos(x, y);
            MouseEvent(MOUSEEVENTF_RIGHTDOWN);
        }

        public static void RButtonUp(int x, int y)
        {
            User32.SetCursorPos(x, y);
            MouseEvent(MOUSEEVENTF_RIGHTUP);
        }

        private static void MouseEvent(uint flags)
        {
            User32.mouse_event(flags, 0, 0, 0, (UIntPtr)EMULATION_EXTRAINFO);
        }

        /// <summary>
        /// Presses the keys in order and releases them in reverse order.
        /// </summary>
        /// <param name="keys">virtual-key codes</param>
        internal static void KeyChord(byte[] keys)
        {
            foreach (byte key in keys)
            {
                User32.keybd_event(key, 0, 0, (UIntPtr)EMULATION_EXTRAINFO);
            }
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                User32.keybd_event(keys[i], 0, KEYEVENTF_KEYUP, (UIntPtr)EMULATION_EXTRAINFO);
            }
        }
        #endregion

        #region コアへのメッセージ
        /// <summary>Disables the core toolbar while the adapter shows a dialog.</summary>
        public static void SendMessageDisabled(IntPtr hCore)
        {
            User32.PostMessage(hCore, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, (IntPtr)CORE_MSG_LPARAM);
        }

        /// <summary>Enables the core toolbar again.</summary>
        public static void SendMessageEnabled(IntPtr hCore)
        {
            User32.PostMessage(hCore, WM_SYSCOMMAND, (IntPtr)SC_RESTORE, (IntPtr)CORE_MSG_LPARAM);
        }

        /// <summary>Makes the core toolbar transparent (screen capture).</summary>
        public static void SendMessageMinimize(IntPtr hCore)
        {
            User32.PostMessage(hCore, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, IntPtr.Zero);
        }

        /// <summary>Shows the core toolbar again after SendMessageMinimize.</summary>
        public static void SendMessageRestore(IntPtr hCore)
        {
            User32.PostMessage(hCore, WM_SYSCOMMAND, (IntPtr)SC_RESTORE, IntPtr.Zero);
        }

        /// <summary>Tells the core that the adapter closed, so it goes back to mouse mode.</summary>
        public static void SendMessageClose(IntPtr hCore)
        {
            User32.PostMessage(hCore, WM_SYSCOMMAND, (IntPtr)WM_CLOSE, (IntPtr)CORE_MSG_LPARAM);
        }

        /// <summary>Tells the core that the adapter has loaded.</summary>
        public static void SendMessageLoad()
        {
            IntPtr hCore = FindCoreWindow();
            if (hCore != IntPtr.Zero)
            {
                User32.PostMessage(hCore, WM_ADAPTER_LOAD, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>Asks the core toolbar to stop staying on top.</summary>
        public static void SendMessageCoreBringToBack()
        {
            IntPtr hCore = FindCoreWindow();
            if (hCore != IntPtr.Zero)
            {
                User32.PostMessage(hCore, WM_BRING_TO_BACK, IntPtr.Zero, (IntPtr)CORE_MSG_LPARAM);
            }
        }

        /// <summary>
        /// The top-level window that carries the core's window property.
        /// </summary>
        /// <returns>IntPtr.Zero when the core is not running</returns>
        private static IntPtr FindCoreWindow()
        {
            IntPtr found = IntPtr.Zero;
            User32.EnumWindows(delegate(IntPtr hWnd, IntPtr lParam)
            {
                if (User32.GetProp(hWnd, CORE_WINDOW_PROPERTY) != IntPtr.Zero)
                {
                    found = hWnd;
                    return false;
                }
                return true;
            }, IntPtr.Zero);
            return found;
        }
        #endregion

        /// <summary>
        /// Shows the window and brings it to the foreground.
        /// </summary>
        public static void SetWindowForceActive(IntPtr hWnd)
        {
            User32.ShowWindow(hWnd, SW_SHOW);
            User32.SetForegroundWindow(hWnd);
        }

        private static class User32
        {
            internal delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

            [DllImport("user32.dll")]
            internal static extern bool SetCursorPos(int x, int y);

            [DllImport("user32.dll")]
            internal static extern void mouse_event(uint dwFlags, int dx, int dy, uint dwData, UIntPtr dwExtraInfo);

            [DllImport("user32.dll")]
            internal static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

            [DllImport("user32.dll")]
            internal static extern IntPtr GetMessageExtraInfo();

            [DllImport("user32.dll")]
            internal static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

            [DllImport("user32.dll")]
            internal static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

            [DllImport("user32.dll")]
            internal static extern IntPtr GetProp(IntPtr hWnd, string lpString);

            [DllImport("user32.dll")]
            internal static extern bool SetForegroundWindow(IntPtr hWnd);

            [DllImport("user32.dll")]
            internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        }
    }
}
