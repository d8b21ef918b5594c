/*
 * STAND-IN for System.ServiceProcess.ServiceController, whose Status throws NotImplementedException
 * on Mono. The only service here is the pen device's Bluetooth streamer, EvmetixBTStreamer, which
 * belongs to the stand-in pen device (stubs/EvlaZo): it is Running while the device's feed file
 * exists and Stopped otherwise. Any other service is not installed on this machine.
 */
using System;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7,
    }

    public class ServiceController : IDisposable
    {
        private readonly string serviceName;

        public ServiceController(string name, string machineName)
        {
            serviceName = name;
        }

        public ServiceControllerStatus Status
        {
            get
            {
                if (!string.Equals(serviceName, "EvmetixBTStreamer", StringComparison.OrdinalIgnoreCase))
                    throw new InvalidOperationException("Service " + serviceName + " was not found on computer '.'.");
                return System.IO.File.Exists(EvlaZo.PenManagerClass.FeedPath) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public void Dispose()
        {
        }
    }
}
