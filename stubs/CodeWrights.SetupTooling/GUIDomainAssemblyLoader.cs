// Stand-in for the container tooling's assembly loader (CodeWrights.SetupTooling.GUIDomainAssemblyLoader),
// which this machine does not have. The real loader runs the container's setup engine in its own
// domain; this one creates the engine stand-in (stubs/ContainerSetupEngine) in the caller's domain
// and calls its functions by name.
using System;
using System.IO.Packaging;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Lifetime;
using CodeWrights.SetupTooling.Interfaces;

namespace CodeWrights.SetupTooling.GUIDomainAssemblyLoader
{
    public static class ContainerAssemblyAccess
    {
        /// <summary>
        /// The setup engine that every container is run with here.
        /// </summary>
        public const string SetupEngineType = "ContainerSetupEngine.SetupEngine, ContainerSetupEngine";

        public static GUIContainerAssemblyLoader CreateContainerAssemblyLoader(Package package, ISetupLogging logger)
        {
            var engine = Activator.CreateInstance(Type.GetType(SetupEngineType, true));
            logger.LogDebug("ContainerAssemblyAccess", "Setup engine loaded for container '" + package.PackageProperties.Identifier + "'");
            return new GUIContainerAssemblyLoader(engine);
        }
    }

    public class GUIContainerAssemblyLoader : IDisposable
    {
        private object engine;

        public GUIContainerAssemblyLoader(object engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// Calls the engine's function of that name; out-parameters are written back into the array.
        /// </summary>
        public void ExecuteFunction(string functionName, ref object[] parameters)
        {
            MethodInfo function = engine.GetType().GetMethod(functionName);
            if (function == null)
            {
                throw new MissingMethodException(engine.GetType().FullName, functionName);
            }
            try
            {
                function.Invoke(engine, parameters);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        public void Dispose()
        {
            engine = null;
        }
    }

    /// <summary>
    /// Keeps objects that are handed to the engine's domain alive while they are registered.
    /// </summary>
    public static class RemotingLifetimeSponsor
    {
        private static readonly ClientSponsor sponsor = new ClientSponsor();

        public static void RegisterSponsor(ILease lease)
        {
            if (lease != null)
            {
                lease.Register(sponsor);
            }
        }

        public static void UnregisterSponsor(MarshalByRefObject registered)
        {
            var lease = registered.GetLifetimeService() as ILease;
            if (lease != null)
            {
                lease.Unregister(sponsor);
            }
        }
    }
}
