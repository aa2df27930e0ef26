// Stand-in for the Windows service manager, which Mono's ServiceController does not reach off
// Windows: it only holds the service's status, Stopped at first.
using System.ServiceProcess;

namespace ConfigApp
{
    public class ServiceController
    {
        public ServiceController(string name)
        {
            Status = ServiceControllerStatus.Stopped;
        }

        public ServiceControllerStatus Status { get; private set; }

        public void Start()
        {
            Status = ServiceControllerStatus.Running;
        }

        public void Stop()
        {
            Status = ServiceControllerStatus.Stopped;
        }

        public void Refresh()
        {
        }
    }
}
