/*
 * Declares, as an internal interface, the fourteen events a PenDataMessage raises, one for each of
 * its relaying methods, so code inside this assembly can subscribe through the interface.
 */
namespace calrivex.PenDataSDK
{
    /// <summary>
    /// With no access modifier the interface is internal. It includes RemoteNewStroke even though
    /// _IPenDataMessageEvents has no NewStroke. Its delegate types are nested in PenDataMessage, so
    /// a change to a signature there must match here.
    /// </summary>
    interface _IPenDataMessageEvents_Events
    {
        event PenDataMessage._IPenDataMessageEvents_RemoteAppClosedHandler RemoteAppClosed;
        event PenDataMessage._IPenDataMessageEvents_RemoteAppNotSelectedHandler RemoteAppNotSelected;
        event PenDataMessage._IPenDataMessageEvents_RemoteAppSavedHandler RemoteAppSaved;
        event PenDataMessage._IPenDataMessageEvents_RemoteAppSelectedHandler RemoteAppSelected;
        event PenDataMessage._IPenDataMessageEvents_RemoteAppShownHandler RemoteAppShown;
        event PenDataMessage._IPenDataMessageEvents_RemoteCoordEventHandler RemoteNewCoordinate;
        event PenDataMessage._IPenDataMessageEvents_RemoteHoverHandler RemoteHover;
        event PenDataMessage._IPenDataMessageEvents_RemoteIconifiedHandler RemoteIconified;
        event PenDataMessage._IPenDataMessageEvents_RemoteIsConnectedHandler RemoteIsConnected;
        event PenDataMessage._IPenDataMessageEvents_RemoteIsMouseEmulationHandler RemoteIsMouseEmulation;
        event PenDataMessage._IPenDataMessageEvents_RemoteMinimizedHandler RemoteMinimized;
        event PenDataMessage._IPenDataMessageEvents_RemotePenDownHandler RemotePenDown;
        event PenDataMessage._IPenDataMessageEvents_RemotePenUPHandler RemotePenUp;
        event PenDataMessage._IPenDataMessageEvents_RemoteStrokeEventHandler RemoteNewStroke;
    }
}
