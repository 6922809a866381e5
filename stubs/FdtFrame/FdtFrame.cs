// Stand-in for the FDT frame (its container, host, runtime frame and DTM catalog), a program that
// can't be had here. Its DTM catalog lists the DTMs installed on this machine from a plain text
// file, CommonApplicationData/FDT/InstalledDTMs.txt, a line "Name<TAB>Vendor<TAB>Type" a DTM
// (Type: DeviceDTM, CommunicationDTM or GatewayDTM). The container's own cache folder is
// CommonApplicationData/Manufacturer/ApplicationName.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using EH.C4DC;
using EH.C4DC.EventArguments;
using EH.C4DC.Fdt;
using EH.C4DC.Fdt.Interfaces;
using EH.C4DC.Fdt.Interfaces.DataCatalog;
using RuntimeFrame;

namespace EH.C4DC
{
    public class FdtHost
    {
        public static readonly string InstalledDtmsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "FDT", "InstalledDTMs.txt");

        public string ApplicationName { get; set; } = "FdtContainer";
        public string Manufacturer { get; } = "Landezo+Dradalio";
        public DtmCatalogManager FdtDtmCatalogManager { get; } = new DtmCatalogManager();
        public ProgressHandler ProgressHandler { get; } = new ProgressHandler();
    }

    public class ProgressHandler
    {
        private readonly List<IProgressItem> activeItems = new List<IProgressItem>();

        public IEnumerable<IProgressItem> ActiveItems
        {
            get { lock (activeItems) { return activeItems.ToList(); } }
        }

        internal void Add(IProgressItem item)
        {
            lock (activeItems) { activeItems.Add(item); }
        }

        internal void Remove(IProgressItem item)
        {
            lock (activeItems) { activeItems.Remove(item); }
        }
    }

    internal class ProgressItem : IProgressItem, IProgressProvider
    {
        public event EventHandler<ProgressEventArgs> Changed;

        public ProgressItem(object context)
        {
            ProgressContext = context;
        }

        public object ProgressContext { get; private set; }
        public IProgressProvider ProgressProvider { get { return this; } }
        public int Percentage { get; private set; }

        public void Report(int percentage)
        {
            Percentage = percentage;
            Changed?.Invoke(this, new ProgressEventArgs(this));
        }
    }
}

namespace EH.C4DC.FileHandling
{
    public static class FileHandler
    {
        /// <summary>
        /// Deletes everything inside the folder
        /// </summary>
        public static void ClearDirectory(DirectoryInfo directory)
        {
            foreach (var file in directory.GetFiles())
            {
                file.Delete();
            }
            foreach (var folder in directory.GetDirectories())
            {
                folder.Delete(true);
            }
        }
    }
}

namespace EH.C4DC.EventArguments
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(IProgressItem item)
        {
            Item = item;
        }

        public IProgressItem Item { get; private set; }
    }

    public class AsyncOperationFinishedEventArgs : EventArgs
    {
    }
}

namespace EH.C4DC.Fdt
{
    public enum DataAccessModeEnum
    {
        Read,
        ReadWrite
    }

    public class DtmCatalogManager
    {
        /// <summary>
        /// Throws as opening the catalog of installed DTMs does, where it is missing or locked
        /// </summary>
        public void OpenFileCheck(FileMode mode, FileAccess access)
        {
            File.Open(FdtHost.InstalledDtmsFile, mode, access).Dispose();
        }

        /// <summary>
        /// The catalog here lists only installed DTMs, so there is nothing to drop.
        /// </summary>
        public void ReloadAdditionalDtmCatalogInformation()
        {
        }
    }
}

namespace EH.C4DC.Fdt.Interfaces
{
    public interface IDtmCatalog
    {
        OEMFDTContainer.Runtime.FdtContainer FdtContainer { get; }
    }

    public interface IProgressProvider
    {
        object ProgressContext { get; }
    }

    public interface IProgressItem
    {
        event EventHandler<ProgressEventArgs> Changed;
        IProgressProvider ProgressProvider { get; }
        int Percentage { get; }
    }
}

namespace EH.C4DC.Fdt.Interfaces.DataCatalog
{
    public enum DtmTypeEnum
    {
        DeviceDTM,
        CommunicationDTM,
        GatewayDTM
    }

    public class DtmVendor
    {
        public string Name { get; set; }
    }

    public interface IDtmDeviceTypeInfo
    {
        string Name { get; }
        DtmVendor Vendor { get; }
        DtmTypeEnum DtmType { get; }
    }

    public interface IDTMCatalog
    {
        IEnumerable<IDtmDeviceTypeInfo> DtmDeviceTypes { get; }
    }

    internal class DtmDeviceTypeInfo : IDtmDeviceTypeInfo
    {
        public string Name { get; set; }
        public DtmVendor Vendor { get; set; }
        public DtmTypeEnum DtmType { get; set; }
    }

    internal class DtmCatalog : IDTMCatalog
    {
        public IEnumerable<IDtmDeviceTypeInfo> DtmDeviceTypes
        {
            get
            {
                if (!File.Exists(FdtHost.InstalledDtmsFile))
                {
                    return new IDtmDeviceTypeInfo[0];
                }
                return File.ReadAllLines(FdtHost.InstalledDtmsFile)
                    .Select(line => line.Split('\t'))
                    .Where(fields => fields.Length == 3)
                    .Select(fields => new DtmDeviceTypeInfo
                    {
                        Name = fields[0],
                        Vendor = new DtmVendor { Name = fields[1] },
                        DtmType = (DtmTypeEnum)Enum.Parse(typeof(DtmTypeEnum), fields[2])
                    })
                    .ToList();
            }
        }
    }
}

namespace RuntimeFrame
{
    public class FdtRuntimeFrame
    {
        private readonly OEMFDTContainer.Runtime.FdtContainer container;

        internal FdtRuntimeFrame(OEMFDTContainer.Runtime.FdtContainer container)
        {
            this.container = container;
        }

        public IDTMCatalog GetDTMCatalog(DataAccessModeEnum mode, object userInformation, object logEventListener)
        {
            if (!container.IsStarted)
            {
                throw new InvalidOperationException("The FDT container is not started.");
            }
            return new DtmCatalog();
        }
    }

    public class FdtContext
    {
        public UserInformation UserInformation { get; } = new UserInformation();
        public object LogEventListener { get; } = new object();
    }

    public class UserInformation
    {
        public object RuntimeFrameUserInformation { get; } = Environment.UserName;
    }
}

namespace OEMFDTContainer.Runtime
{
    public class FdtContainer : IDisposable
    {
        public FdtContainer()
        {
            RuntimeFrame = new FdtRuntimeFrame(this);
        }

        public FdtHost Host { get; } = new FdtHost();
        public FdtRuntimeFrame RuntimeFrame { get; private set; }
        public FdtContext Context { get; } = new FdtContext();
        internal bool IsStarted { get; private set; }

        /// <summary>
        /// Starts the frame in its cache folder, CommonApplicationData/Manufacturer/ApplicationName
        /// </summary>
        public void Start()
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Host.Manufacturer, Host.ApplicationName));
            IsStarted = true;
        }

        public void Shutdown()
        {
            IsStarted = false;
        }

        public void Dispose()
        {
            Shutdown();
        }
    }

    /// <summary>
    /// Updates the DTM catalog in the background: its progress item is active from StartUpdate on
    /// until it is disposed, UpdateFinished is raised when the update is done.
    /// </summary>
    public class DtmCatalogOverload : IDtmCatalog, IDisposable
    {
        private readonly FdtHost host;
        private readonly IDTMCatalog catalog;
        private ProgressItem progressItem;

        public event EventHandler<AsyncOperationFinishedEventArgs> UpdateFinished;

        public DtmCatalogOverload(FdtHost host, FdtContainer container, IDTMCatalog catalog)
        {
            this.host = host;
            this.catalog = catalog;
            FdtContainer = container;
            DtmDeviceTypes = new IDtmDeviceTypeInfo[0];
        }

        public FdtContainer FdtContainer { get; private set; }
        public IEnumerable<IDtmDeviceTypeInfo> DtmDeviceTypes { get; private set; }

        public void StartUpdate()
        {
            progressItem = new ProgressItem(this);
            host.ProgressHandler.Add(progressItem);
            ThreadPool.QueueUserWorkItem(state =>
            {
                DtmDeviceTypes = catalog.DtmDeviceTypes;
                progressItem.Report(100);
                UpdateFinished?.Invoke(this, new AsyncOperationFinishedEventArgs());
            });
        }

        public void Dispose()
        {
            if (progressItem != null)
            {
                host.ProgressHandler.Remove(progressItem);
            }
        }
    }
}
