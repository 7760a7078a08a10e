// Stand-in for the Windows service control manager's System.ServiceProcess.ServiceController, which
// Mono does not implement. A service is installed when a file named after it stands in the services
// folder (SERVICEMANAGER_SERVICES, else services\ in the current directory); the file's first line
// is its status word and stubs\sc records the logon account on the second.
using System.IO;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StopPending = 3,
        Running = 4
    }

    public class ServiceController
    {
        private readonly string file;
        private ServiceControllerStatus? status;

        public ServiceController(string name)
        {
            file = Path.Combine(Environment.GetEnvironmentVariable("SERVICEMANAGER_SERVICES") ?? "services", name);
        }

        public ServiceControllerStatus Status
        {
            get
            {
                if (status == null)
                {
                    if (!File.Exists(file))
                    {
                        throw new InvalidOperationException("Service " + Path.GetFileName(file) + " was not found.");
                    }
                    status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllLines(file)[0]);
                }
                return status.Value;
            }
        }

        public void Start()
        {
            SetStatus(ServiceControllerStatus.Running);
        }

        public void Stop()
        {
            SetStatus(ServiceControllerStatus.Stopped);
        }

        public void Refresh()
        {
            status = null;
        }

        private void SetStatus(ServiceControllerStatus value)
        {
            string[] lines = File.ReadAllLines(file);
            lines[0] = value.ToString();
            File.WriteAllLines(file, lines);
            status = value;
        }
    }
}
