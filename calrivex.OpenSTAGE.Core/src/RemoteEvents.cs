/*
 * Forwards pen events and application state changes to a companion process over .NET Remoting. The
 * constructor gets a PenDataMessage proxy through ApplicationChannel using the given name. Every
 * remoting_ method then passes its arguments unchanged to the method of the same name on that
 * shared proxy. Only remoting_NewCoordinate and the connection probe in remoting_AppSelected catch
 * failures; every other call lets a RemotingException or any other exception reach its caller.
 */
using System;
using System.Diagnostics;
using calrivex.PenDataSDK;
using System.Runtime.Remoting;

namespace calrivex.OpenSTAGE.Core
{
    sealed class RemoteEvents
    {
        /// <summary>
        /// Proxy to the remote message object; it is set once in the constructor and used by every
        /// forwarding method.
        /// </summary>
        private PenDataMessage pendataMessage;

        public RemoteEvents(string send)
        {
            // The channel is local to the constructor; only its proxy outlives it.
            ApplicationChannel applicationChannel = new ApplicationChannel();
            // init must run before message is read; otherwise the property returns null and every
            // later call throws.
            applicationChannel.init(send);
            this.pendataMessage = applicationChannel.message;
        }

        public void remoting_NewCoordinate(
          string penSerial,
          int penType,
          ulong time,
          string page,
          int x,
          int y,
          byte imgSeqNbr,
          byte force)
        {
            // Failures here are only traced, so a lost connection does not break the caller's
            // coordinate stream. RemotingException is caught first so remoting failures are tagged
            // separately in the trace.
            try
            {
                this.pendataMessage.NewCoordinate(penSerial, penType, time, page, x, y, imgSeqNbr, force);
            }
            catch (RemotingException ex)
            {
                Trace.WriteLine("remoting_NewCoordinate RemotingException " + ex.Message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("remoting_NewCoordinate Exception " + ex.Message);
            }
        }

        public void remoting_NewStroke(
          string[] penSerial,
          int[] penType,
          ulong[] time,
          string[] page,
          int[] x,
          int[] y,
          byte[] imgSeqNbr,
          byte[] force)
        {
            // Unlike the single-coordinate path, the stroke arrays and the calls below are not
            // guarded, so a remoting failure propagates to the caller.
            this.pendataMessage.NewStroke(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        public void remoting_Hover(
          string penSerial,
          int penType,
          ulong time,
          string page,
          int x,
          int y,
          byte imgSeqNbr,
          byte force)
        {
            this.pendataMessage.Hover(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        public void remoting_PenUp(
          string penSerial,
          int penType,
          ulong time,
          string page,
          int x,
          int y,
          byte imgSeqNbr,
          byte force)
        {
            this.pendataMessage.PenUp(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        public void remoting_PenDown(
          string penSerial,
          int penType,
          ulong time,
          string page,
          int x,
          int y,
          byte imgSeqNbr,
          byte force)
        {
            this.pendataMessage.PenDown(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        public int remoting_IsMouseEmulation(
          string penSerial,
          int penType,
          ulong time,
          string page,
          int x,
          int y,
          byte imgSeqNbr,
          byte force)
        {
            // The int result comes from the companion process and is returned unchanged.
            return this.pendataMessage.IsMouseEmulation(penSerial, penType, time, page, x, y, imgSeqNbr, force);
        }

        public void remoting_Minimized()
        {
            this.pendataMessage.Minimized();
        }

        public void remoting_Iconified()
        {
            this.pendataMessage.Iconified();
        }

        public void remoting_AppClosed()
        {
            this.pendataMessage.AppClosed();
        }

        public void remoting_AppSelected(string openFilePath, IntPtr handle)
        {
            // flag records whether any IsConnected probe returned without throwing.
            bool flag = false;
            // Up to four identical probes run, and each later one is attempted only if all earlier
            // ones threw; every failure is traced. Example: if the first two throw and the third
            // returns, three probes run and the fourth is skipped.
            try
            {
                this.pendataMessage.IsConnected();
                flag = true;
            }
            catch (RemotingException ex)
            {
                Trace.WriteLine("IsConnected RemotingException " + ex.Message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("IsConnected Exception " + ex.Message);
            }
            if (!flag)
            {
                try
                {
                    this.pendataMessage.IsConnected();
                    flag = true;
                }
                catch (RemotingException ex)
                {
                    Trace.WriteLine("IsConnected RemotingException " + ex.Message);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("IsConnected Exception " + ex.Message);
                }
            }
            if (!flag)
            {
                try
                {
                    this.pendataMessage.IsConnected();
                    flag = true;
                }
                catch (RemotingException ex)
                {
                    Trace.WriteLine("IsConnected RemotingException " + ex.Message);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("IsConnected Exception " + ex.Message);
                }
            }
            if (!flag)
            {
                try
                {
                    this.pendataMessage.IsConnected();
                    flag = true;
                }
                catch (RemotingException ex)
                {
                    Trace.WriteLine("IsConnected RemotingException " + ex.Message);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("IsConnected Exception " + ex.Message);
                }
            }
            // AppSelected is called whether or not any probe succeeded, so if the connection is
            // still down its exception reaches the caller.
            this.pendataMessage.AppSelected(openFilePath, handle);
        }

        public int remoting_AppNotSelected()
        {
            // Returns the companion's int reply unchanged, as remoting_AppSaved does.
            return this.pendataMessage.AppNotSelected();
        }

        public int remoting_AppSaved()
        {
            return this.pendataMessage.AppSaved();
        }

        public void remoting_AppShown()
        {
            this.pendataMessage.AppShown();
        }
    }
}
