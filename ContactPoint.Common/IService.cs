/*
 * A service that can be started and stopped; Stopped carries a message, which PluginManager sends
 * as an empty string.
 */
namespace ContactPoint.Common
{
    public delegate void ServiceStartedDelegate(object sender);
    public delegate void ServiceStoppedDelegate(object sender, string message);

    public interface IService
    {
        event ServiceStartedDelegate Started;
        event ServiceStoppedDelegate Stopped;
        void Start();
        void Stop();
        bool IsStarted { get; }
    }
}
