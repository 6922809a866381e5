/*
 * Wraps a setup container package behind a small state machine. InitialiseContainer opens the
 * package, checks its identifier, builds an assembly loader for it and calls the container's
 * Initialize entry point. After that, the other methods forward to named container functions
 * through Loader.ExecuteFunction. Each call passes an object array by ref, and the container
 * writes its results back into the array, with a SetupStatus XML string in the last slot that
 * decides success. The feature list is held both as raw XML in xmlString and as the parsed
 * boFeatures. Most calls do nothing and return empty, false or null until IsInitialised is set.
 */
using CodeWrights.SetupTooling.GUIDomainAssemblyLoader;
using CodeWrights.SetupTooling.Interfaces;
using DTMSetup.BoHelper.XML.Features;
using DTMSetup.BoHelper.XML.Status;
using System;
using System.IO;
using System.IO.Packaging;

namespace DTMSetup.BoHelper.BOinterface
{
    public class BOinterfaceBase
    {
        /// <summary>
        /// Created by every constructor. The same instance is passed to the loader and to the
        /// container's Initialize call, and GetLastLogEntry reads from it.
        /// </summary>
        private BoLogger _logger = null;
        public BoLogger Logger
        {
            get { return _logger; } 
        }

        /// <summary>
        /// Parsed form of the last feature list accepted by CreateFeatureObjects. It is null before
        /// then and after any exception in the feature methods. RemoveAllFeatures edits it and the
        /// count methods read it.
        /// </summary>
        protected FeatureList boFeatures { get; set; }

        private string xmlString { get; set; }        
        /// <summary>
        /// Setting XmlString replaces the raw text only; boFeatures is not re-parsed, so the two
        /// can differ until the next CreateFeatureObjects.
        /// </summary>
        public string XmlString 
        {
            get { return xmlString; }
            set { xmlString = value; }
        }

        /// <summary>
        /// Assigned by SetContainerAssemblyLoader. It is null before initialisation, after
        /// ReleaseContainer, and after a failed Initialize step.
        /// </summary>
        private GUIContainerAssemblyLoader Loader { get; set; }

        /// <summary>
        /// Specify if container interfaces are initialised
        /// </summary>
        private bool IsInitialised { get; set; }
        /// <summary>
        /// Indicates the initialisation status
        /// </summary>
        public bool IsContainerInitialised
        {
            get { return IsInitialised; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public BOinterfaceBase()
        {
            _logger = new BoLogger();
            IsInitialised = false;
            Loader = null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFormat"></param>
        /// <param name="logLevel"></param>
        public BOinterfaceBase(LogFormat logFormat, LogLevel logLevel)
        {
            _logger = new BoLogger(logFormat, logLevel);
            IsInitialised = false;
            Loader = null;
        }

        /// <summary>
        /// Switches the existing logger to MSI format at Debug level; SetLogLevel itself writes a
        /// line announcing the new level.
        /// </summary>
        public void InitialiseBOInterfaceLogger()
        {
            if (_logger != null)
            {
                _logger.SetLogFormat(LogFormat.MsiFormat);
                _logger.SetLogLevel(LogLevel.Debug);
            }
        }

        /// <summary>
        /// Initialise container interfaces
        /// </summary>
        /// <param name="sourceContainerPath"></param>
        /// <param name="targetContainerPath"></param>
        /// <param name="identifier"></param>
        /// <param name="lcid"></param>
        /// <returns></returns>
        public bool InitialiseContainer(string sourceContainerPath, string targetContainerPath, string identifier, int lcid)
        {
            // A second call while initialised returns false without touching the current loader,
            // so ReleaseContainer must run before a container can be opened again.
            if (IsInitialised) return false;

            try
            {
                // The source path is used whenever it is non-empty; the target path is opened only
                // when no source is given, and either way the package must carry the expected
                // identifier.
                var containerPath = sourceContainerPath;
                if (String.IsNullOrEmpty(containerPath))
                {
                    containerPath = targetContainerPath;
                }

                this.SetContainerAssemblyLoader(containerPath, identifier);
            }
            catch
            {
                // A failure while opening or checking the package is rethrown unchanged with the
                // flag still false.
                IsInitialised = false;
                throw;
            }
            try
            {
                // Slot order is logger, target path, source path, lcid, and an empty string that
                // Initialize replaces with its SetupStatus XML, read back from param[4].
                object[] param = new object[] { this._logger, targetContainerPath, sourceContainerPath, lcid, string.Empty };
                Loader.ExecuteFunction("Initialize", ref param);
                var xmlResult = param[4] as string;
                var setupStatus = SetupStatusSerializer.Deserialize(xmlResult);
                if (setupStatus.Classification == SetupStatusClassification.Success)
                {
                    // The flag must be set before GetFeatureList, which returns at once while it
                    // is false; any exception from it falls into the catch below.
                    IsInitialised = true;
                    GetFeatureList();
                }
                else
                {
                    IsInitialised = false;

                    // A non-success status becomes a plain Exception carrying the container's
                    // inner message, so it takes the same cleanup path as any other failure.
                    throw new Exception(setupStatus.InnerException.Message);
                }
            }
            catch
            {
                // Any failure once the loader exists disposes it and clears the reference, so
                // InitialiseContainer can be called again.
                IsInitialised = false;
                Loader.Dispose();
                Loader = null;
                throw;
            }

            return true;
        }

        /// <summary>
        /// Release container interfaces
        /// </summary>
        public void ReleaseContainer()
        {
            // Close is sent only to an initialised container, but the logger below is disposed on
            // every call.
            if (IsInitialised)
            {
                if (Loader != null)
                {
                    object[] param = new object[] { };
                    Loader.ExecuteFunction("Close", ref param);
                    Loader.Dispose();
                    Loader = null;
                }

                IsInitialised = false;
            }

            // Dispose unregisters the logger's remoting lifetime sponsor; the _logger reference
            // itself is kept.
            if (_logger != null)
                _logger.Dispose();
        }

        /// <summary>
        /// cancel action
        /// </summary>
        public void CancelContainer()
        {
            // NotifyCancel takes no arguments and returns no status, so nothing is checked
            // afterwards.
            if (IsInitialised && Loader != null)
            {
                object[] param = new object[] { };
                Loader.ExecuteFunction("NotifyCancel", ref param);
            }
        }

        /// <summary>
        /// set container property
        /// </summary>
        public void SetContainerProperty(string xmlProperty)
        {
            // When not initialised the property is dropped silently. Otherwise param[0] carries
            // the property XML in and param[1] receives the status, and a non-success status
            // throws.
            if (IsInitialised)
            {
                object[] param = new object[] { xmlProperty, string.Empty };
                Loader.ExecuteFunction("SetSetupProperties", ref param);
                var xmlResult = param[1] as string;
                var setupStatus = SetupStatusSerializer.Deserialize(xmlResult);
                if (setupStatus.Classification != SetupStatusClassification.Success)
                {
                    throw new Exception(setupStatus.InnerException.Message);
                }
            }
        }

        /// <summary>
        /// Get feature list
        /// </summary>
        public string GetFeatureList()
        {
            // Returns the feature XML only when the container reports success and sends back a
            // non-empty list; every other outcome yields an empty string, while exceptions clear
            // the cached feature state and are rethrown.
            var xmlFeatureList = string.Empty;

            if (IsInitialised)
            {
                try
                {
                    // The container fills param[0] with the feature list XML and param[1] with the
                    // status XML.
                    var param = new object[] { string.Empty, string.Empty };
                    Loader.ExecuteFunction("GetFeatureList", ref param);
                    var xmlResult = param[1] as string;
                    var setupStatus = SetupStatusSerializer.Deserialize(xmlResult);
                    if (setupStatus.Classification == SetupStatusClassification.Success)
                    {
                        // CreateFeatureObjects stores the text in xmlString, which is then
                        // returned. FeatureListSerializer returns null instead of throwing on
                        // unreadable XML, so boFeatures may be null while xmlString holds the
                        // text.
                        if (CreateFeatureObjects(param[0] as string) == true)
                        {
                            xmlFeatureList = xmlString;
                        }
                    }
                }
                catch
                {
                    xmlString = string.Empty;
                    boFeatures = null;
                    throw;
                }
            }

            return xmlFeatureList;
        }

        /// <summary>
        /// Set feature list
        /// </summary>
        public bool SetFeatureList(string xmlFeatureList)
        {
            // Returns true only when the container accepts the list and it is cached locally; a
            // failure status leaves the local copy as it was.
            bool result = false;

            if (IsInitialised)
            {
                try
                {
                    var param = new object[] { xmlFeatureList, string.Empty };
                    Loader.ExecuteFunction("SetFeatureList", ref param);
                    var xmlResult = param[1] as string;
                    var setupStatus = SetupStatusSerializer.Deserialize(xmlResult);
                    if (setupStatus.Classification == SetupStatusClassification.Success)
                    {
                        // The XML that was sent, not anything returned by the container, becomes
                        // the new local copy.
                        if (CreateFeatureObjects(xmlFeatureList) == true)
                        {
                            result = true;
                        }
                    }
                }
                catch
                {
                    xmlString = string.Empty;
                    boFeatures = null;
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Install feature list
        /// </summary>
        public SetupStatus InstallFeatureList(DelegateCallbackNotification callback)
        {
            // Install, Repair and Verify share one shape: the callback goes in param[0] and the
            // status XML comes back in param[1]. The deserialized status is returned unchecked, or
            // null when not initialised.
            SetupStatus setupStatus = null;
            if (IsInitialised)
            {
                var param = new object[] { callback, string.Empty };
                Loader.ExecuteFunction("Install", ref param);
                var xmlResult = param[1] as string;
                setupStatus = SetupStatusSerializer.Deserialize(xmlResult);
            }
            return setupStatus;
        }

        /// <summary>
        /// Re-install feature list
        /// </summary>
        public SetupStatus RepairFeatureList(DelegateCallbackNotification callback)
        {
            SetupStatus setupStatus = null;
            if (IsInitialised)
            {
                var param = new object[] { callback, string.Empty };
                Loader.ExecuteFunction("Repair", ref param);
                var xmlResult = param[1] as string;
                setupStatus = SetupStatusSerializer.Deserialize(xmlResult);
            }

            return setupStatus;
        }

        /// <summary>
        /// Verify feature list
        /// </summary>
        public SetupStatus VerifyFeatureList(DelegateCallbackNotification callback)
        {
            SetupStatus setupStatus = null;
            if (IsInitialised)
            {
                var param = new object[] { callback, string.Empty };
                Loader.ExecuteFunction("Verify", ref param);
                var xmlResult = param[1] as string;
                setupStatus = SetupStatusSerializer.Deserialize(xmlResult);
            }

            return setupStatus;
        }

        /// <summary>
        /// Uninstall feature list
        /// </summary>
        public string RemoveAllFeatures()
        {
            // Only the local copy changes, and nothing is sent to the container here. Every
            // package whose State is Current or Available gets NewState Absent, and
            // NewStateSpecified is set so XmlSerializer writes NewState out.
            if (boFeatures != null)
            {
                foreach (FeatureListFeature feature in boFeatures.Feature)
                {
                    foreach (PackagePropertiesType pack in feature.FeatureItem)
                    {
                        if ((pack.State == PackageStateType.Current) || (pack.State == PackageStateType.Available))
                        {
                            pack.NewStateSpecified = true;
                            pack.NewState = PackageStateType.Absent;
                        }
                    }
                }
            }

            // Create new feature XML
            this.CreateFeatureXML();

            // When boFeatures is null, CreateFeatureXML leaves xmlString untouched, so the
            // previous raw XML is returned.
            return xmlString;
        }

        /// <summary>
        /// Reads the container's summary rather than counting packages, and leaves both ref values
        /// unchanged when no feature list is held. Math.Abs makes the size non-negative whatever
        /// sign TotalDiskSpace has.
        /// </summary>
        public void GetRemovedFeatureCountAndSize(ref long count, ref long size)
        {
            if (boFeatures != null)
            {
                size = Math.Abs(boFeatures.Summary.TotalDiskSpace);
                count = boFeatures.Summary.NumberOfPackagesToRemove;
            }
        }

        /// <summary>
        /// Counts packages in state Current or Available. Each adds its PackedSize, and Current
        /// ones also add DeployedSize: a Current package packed 10 and deployed 30, plus an
        /// Available one packed 5, gives count 2 and size 45. Without a feature list the ref values
        /// stay as passed in.
        /// </summary>
        public void GetVerifyFeatureCountAndSize(ref long count, ref long size)
        {
            if (boFeatures != null)
            {
                count = 0;
                size = 0;
                foreach (FeatureListFeature feature in boFeatures.Feature)
                {
                    foreach (PackagePropertiesType pack in feature.FeatureItem)
                    {
                        if ((pack.State == PackageStateType.Current) || (pack.State == PackageStateType.Available))
                        {
                            count += 1;
                            size += pack.PackedSize;
                            if (pack.State == PackageStateType.Current)
                                size += pack.DeployedSize;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get last log entry
        /// </summary>
        public string GetLastLogEntry()
        {
            // Returns every message queued since the previous call, since the logger empties its
            // queue; it returns an empty string when there is no logger.
            string lastLogEntry = string.Empty;

            if (_logger != null)
            {
                lastLogEntry = _logger.GetLastLogEntry();
            }

            return lastLogEntry;
        }

        /// <summary>
        /// Create FeatureList object from XML
        /// </summary>
        protected bool CreateFeatureObjects(string xmlFeatureList)
        {
            // Null or empty input returns false and leaves the cached state unchanged; otherwise
            // both fields are replaced and true is returned.
            bool result = false;

            if (string.IsNullOrEmpty(xmlFeatureList) == false)
            {
                try
                {
                    boFeatures = FeatureListSerializer.Deserialize(xmlFeatureList);
                    xmlString = xmlFeatureList;

                    result = true;
                }
                catch
                {
                    xmlString = string.Empty;
                    boFeatures = null;
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Create XML from FeatureList
        /// </summary>
        protected void CreateFeatureXML()
        {
            // Regenerates xmlString from boFeatures. FeatureListSerializer returns an empty string
            // rather than throwing on failure, so xmlString can become empty without reaching the
            // catch.
            if (boFeatures != null)
            {
                try
                {
                    xmlString = FeatureListSerializer.Serialize(boFeatures);
                }
                catch
                {
                    xmlString = string.Empty;
                    throw;
                }
            }
        }

        /// <summary>
        /// Set the container assembly loader
        /// </summary>
        private void SetContainerAssemblyLoader(string containerPath, string identifier)
        {
            // The package is opened read-only and closed when the using block ends, right after
            // the loader has been built from it.
            using (Package package = Package.Open(containerPath, FileMode.Open, FileAccess.Read))
            {
                var properties = package.PackageProperties;
                var containerId = properties.Identifier;

                // The identifier comparison ignores case; a package with any other identifier is
                // refused before a loader exists.
                if (String.Compare(containerId, identifier, true) != 0)
                {
                    throw new Exception(String.Format("Container mismatch: '{0}' is not a valide DTM library.", containerPath));
                }

                this.Loader = ContainerAssemblyAccess.CreateContainerAssemblyLoader(package, _logger);
            }
        }
    }
}
