// Stand-in for the DTM library container's setup engine, a program of its own that the container
// tooling's loader runs. It works on real input: the feature list part of the source container
// (an OPC package), the installed states kept in the target container, which Install, Repair and
// Remove write as an OPC package of the same identifier.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using CodeWrights.SetupTooling.Interfaces;
using DTMSetup.BoHelper.XML;
using DTMSetup.BoHelper.XML.Features;
using DTMSetup.BoHelper.XML.Properties;
using DTMSetup.BoHelper.XML.Status;

namespace ContainerSetupEngine
{
    public class SetupEngine
    {
        /// <summary>
        /// The part of a container that holds its feature list
        /// </summary>
        public static readonly Uri FeatureListPart = new Uri("/featurelist.xml", UriKind.Relative);
        private const string LogSource = "SetupEngine";

        private ISetupLogging logger;
        private string targetPath;
        private string identifier;
        private FeatureList features;
        private long baseSize;
        private volatile bool cancelled;

        public void Initialize(ISetupLogging logger, string targetContainerPath, string sourceContainerPath, int lcid, out string status)
        {
            this.logger = logger;
            targetPath = targetContainerPath;
            status = Run("Initialize", () =>
            {
                FeatureList installed = File.Exists(targetPath) ? Read(targetPath) : null;
                if (String.IsNullOrEmpty(sourceContainerPath))
                {
                    features = installed ?? throw new FileNotFoundException("No DTM library is installed at '" + targetPath + "'.");
                }
                else
                {
                    features = Read(sourceContainerPath);
                    baseSize = features.Summary == null ? 0 : features.Summary.TotalDiskSpace;
                    foreach (var item in features.Feature.SelectMany(f => f.FeatureItem))
                    {
                        item.State = PackageStateType.Available;
                        item.NewStateSpecified = false;
                    }
                    if (installed != null)
                    {
                        AddInstalled(installed);
                    }
                }
                logger.LogInfo(LogSource, String.Format("Container '{0}' opened with {1} feature(s), lcid {2}", identifier, features.Feature.Length, lcid));
            });
        }

        public void GetFeatureList(out string featureList, out string status)
        {
            string xml = String.Empty;
            status = Run("GetFeatureList", () =>
            {
                CheckInitialized();
                features.Summary = ComputeSummary();
                xml = FeatureListSerializer.Serialize(features);
            });
            featureList = xml;
        }

        public void SetFeatureList(string featureList, out string status)
        {
            status = Run("SetFeatureList", () =>
            {
                CheckInitialized();
                features = FeatureListSerializer.Deserialize(featureList) ?? throw new InvalidDataException("The feature list is not valid.");
            });
        }

        public void SetSetupProperties(string properties, out string status)
        {
            status = Run("SetSetupProperties", () =>
            {
                var container = PropertySerializer.Deserialize(properties) ?? throw new InvalidDataException("The setup properties are not valid.");
                foreach (var property in container.Properties ?? new PropertyType[0])
                {
                    logger.LogInfo(LogSource, "Setup property " + property.Name + " = " + property.Value);
                }
            });
        }

        public void Install(DelegateCallbackNotification callback, out string status)
        {
            cancelled = false;
            status = Run("Install", () =>
            {
                CheckInitialized();
                var changes = Items(features).Where(i => i.Item2.NewStateSpecified && i.Item2.NewState != i.Item2.State).ToList();
                Notify(callback, changes, i => (i.Item2.NewState == PackageStateType.Current ? "Installing " : "Removing ") + Describe(i));
                foreach (var change in changes)
                {
                    change.Item2.State = change.Item2.NewState;
                    change.Item2.NewStateSpecified = false;
                }
                Save();
            });
        }

        public void Repair(DelegateCallbackNotification callback, out string status)
        {
            cancelled = false;
            status = Run("Repair", () =>
            {
                CheckInitialized();
                Notify(callback, Installed(features).ToList(), i => "Repairing " + Describe(i));
                Save();
            });
        }

        public void Verify(DelegateCallbackNotification callback, out string status)
        {
            cancelled = false;
            status = Run("Verify", () =>
            {
                CheckInitialized();
                var kept = File.Exists(targetPath) ? Installed(Read(targetPath)).Select(Describe).ToList() : new List<string>();
                Notify(callback, Installed(features).ToList(), i =>
                {
                    if (!kept.Contains(Describe(i)))
                    {
                        throw new InvalidDataException(Describe(i) + " is not installed in '" + targetPath + "'.");
                    }
                    return "Verified " + Describe(i);
                });
            });
        }

        public void NotifyCancel()
        {
            cancelled = true;
            logger.LogInfo(LogSource, "Cancel requested");
        }

        public void Close()
        {
            features = null;
            logger.LogInfo(LogSource, "Container '" + identifier + "' closed");
        }

        private string Run(string function, Action work)
        {
            var status = new SetupStatus { Classification = SetupStatusClassification.Success };
            try
            {
                work();
            }
            catch (Exception ex)
            {
                logger.LogError(LogSource, function + " failed: " + ex.Message);
                status.Classification = SetupStatusClassification.Failure;
                status.InnerException = new SetupStatusInnerException { Message = ex.Message };
            }
            return status.SerialiseObject();
        }

        private void CheckInitialized()
        {
            if (features == null)
            {
                throw new InvalidOperationException("The container is not initialized.");
            }
        }

        private void Notify(DelegateCallbackNotification callback, List<Tuple<FeatureListFeature, PackagePropertiesType>> items,
                            Func<Tuple<FeatureListFeature, PackagePropertiesType>, string> message)
        {
            for (int done = 0; done < items.Count; done++)
            {
                var notification = new Notification { Message = message(items[done]), Progress = (done + 1) * 100 / items.Count };
                logger.LogInfo(LogSource, notification.Message);
                if (callback != null)
                {
                    callback(NotificationSerializer.Serialize(notification));
                }
                if (cancelled)
                {
                    throw new OperationCanceledException("The installation was cancelled.");
                }
            }
        }

        private FeatureListSummary ComputeSummary()
        {
            // The base components take their size once, until the target holds an installation
            long total = File.Exists(targetPath) ? 0 : baseSize, deployed = total;
            int toRemove = 0;
            foreach (var item in Items(features).Select(i => i.Item2).Where(i => i.NewStateSpecified && i.NewState != i.State))
            {
                if (item.NewState == PackageStateType.Current)
                {
                    total += item.PackedSize + item.DeployedSize;
                    deployed += item.DeployedSize;
                }
                else if (item.State == PackageStateType.Current)
                {
                    total -= item.PackedSize + item.DeployedSize;
                    deployed -= item.DeployedSize;
                    toRemove++;
                }
            }
            var location = new RequiredDiskSpaceTypeLocation { Path = Path.GetDirectoryName(Path.GetFullPath(targetPath)), Size = deployed };
            return new FeatureListSummary { TotalDiskSpace = total, NumberOfPackagesToRemove = toRemove, DeployedDiskSpace = new[] { location } };
        }

        /// <summary>
        /// Marks what the target container keeps as installed, adding the versions that the source lacks
        /// </summary>
        private void AddInstalled(FeatureList installed)
        {
            foreach (var kept in Installed(installed))
            {
                var feature = features.Feature.FirstOrDefault(f => f.Name == kept.Item1.Name);
                if (feature == null)
                {
                    feature = new FeatureListFeature { Name = kept.Item1.Name, FeatureItem = new PackagePropertiesType[0] };
                    features.Feature = features.Feature.Concat(new[] { feature }).ToArray();
                }
                var item = feature.FeatureItem.FirstOrDefault(i => VersionOf(i) == VersionOf(kept.Item2));
                if (item == null)
                {
                    item = kept.Item2;
                    feature.FeatureItem = feature.FeatureItem.Concat(new[] { item }).ToArray();
                }
                item.State = PackageStateType.Current;
            }
        }

        private static IEnumerable<Tuple<FeatureListFeature, PackagePropertiesType>> Items(FeatureList list)
        {
            return list.Feature.SelectMany(f => f.FeatureItem.Select(i => Tuple.Create(f, i)));
        }

        private static IEnumerable<Tuple<FeatureListFeature, PackagePropertiesType>> Installed(FeatureList list)
        {
            return Items(list).Where(i => i.Item2.State == PackageStateType.Current);
        }

        private static Version VersionOf(PackagePropertiesType item)
        {
            return new Version(item.Version.Major, item.Version.Minor, item.Version.Build, item.Version.Revision);
        }

        private static string Describe(Tuple<FeatureListFeature, PackagePropertiesType> item)
        {
            return item.Item1.Name + " " + VersionOf(item.Item2);
        }

        private FeatureList Read(string containerPath)
        {
            using (Package package = Package.Open(containerPath, FileMode.Open, FileAccess.Read))
            {
                identifier = identifier ?? package.PackageProperties.Identifier;
                if (!package.PartExists(FeatureListPart))
                {
                    throw new InvalidDataException("'" + containerPath + "' holds no feature list.");
                }
                using (var reader = new StreamReader(package.GetPart(FeatureListPart).GetStream()))
                {
                    var list = FeatureListSerializer.Deserialize(reader.ReadToEnd());
                    if (list == null)
                    {
                        throw new InvalidDataException("The feature list of '" + containerPath + "' is not valid.");
                    }
                    list.Feature = list.Feature ?? new FeatureListFeature[0];
                    return list;
                }
            }
        }

        /// <summary>
        /// Keeps the installed items in the target container
        /// </summary>
        private void Save()
        {
            var kept = new FeatureList
            {
                Feature = features.Feature
                    .Select(f => new FeatureListFeature { Name = f.Name, FeatureItem = f.FeatureItem.Where(i => i.State == PackageStateType.Current).ToArray() })
                    .Where(f => f.FeatureItem.Length > 0).ToArray()
            };
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(targetPath)));
            using (Package package = Package.Open(targetPath, FileMode.Create))
            {
                package.PackageProperties.Identifier = identifier;
                var part = package.CreatePart(FeatureListPart, "text/xml");
                using (var writer = new StreamWriter(part.GetStream()))
                {
                    writer.Write(FeatureListSerializer.Serialize(kept));
                }
            }
        }
    }
}
