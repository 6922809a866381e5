// Stand-in for the container tooling's interfaces (CodeWrights.SetupTooling.Interfaces),
// which this machine does not have: only the members the setup code and the engine stand-in call.
namespace CodeWrights.SetupTooling.Interfaces
{
    /// <summary>
    /// Logging that the setup engine writes to; the setup code's BoLogger implements it.
    /// </summary>
    public interface ISetupLogging
    {
        void LogDebug(string logSource, string message);
        void LogInfo(string logSource, string message);
        void LogError(string logSource, string message);
    }

    /// <summary>
    /// Called by the setup engine with the XML of each notification (Install, Repair, Verify).
    /// </summary>
    public delegate void DelegateCallbackNotification(string xmlNotification);
}
