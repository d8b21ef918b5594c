/*
 * Delegate signatures for application notifications: shown, closed, selected with a file path and
 * window handle, not selected, saved, changed, minimized and iconified.
 */
using System;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public delegate void AppShownEventHandler();
    public delegate void AppClosedEventHandler();

    public delegate void AppSelectedEventHandler(string openFilePath, IntPtr handle);
    public delegate int  AppNotSelectedEventHandler();
    
    public delegate int AppSavedEventHandler();
    public delegate void ChangedEventHandler();

    public delegate void MinimizedEventHandler();
    public delegate void IconifiedEventHandler();
    
}
