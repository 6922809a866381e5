// Stand-in for the maker's feature selection controls (MenuButton.Controls), which are not served:
// the plain classes of a feature tree that the setup code builds and reads.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace MenuButton.Controls
{
    public enum InstallType
    {
        Unchanged,
        Install,
        Update,
        Repair,
        Remove
    }

    /// <summary>
    /// A feature of the selection tree, or a group of them
    /// </summary>
    public class Feature
    {
        private InstallType installAction;
        private bool isInstallActionModified;

        /// <param name="isReadOnly">not shown by this stand-in</param>
        /// <param name="boListIndex">position of the feature in the container's feature list</param>
        /// <param name="size">size in MB</param>
        public Feature(string productName, string installedVersion, string availableVersion, bool isReadOnly,
                       int boListIndex, InstallType installAction, double size = 0.0)
        {
            ProductName = productName;
            InstalledVersion = installedVersion;
            AvailableVersion = availableVersion;
            BoListIndex = boListIndex;
            Size = size;
            Children = new FeatureCollection();
            this.installAction = installAction;
        }

        public Feature(string productName, InstallType installAction)
            : this(productName, String.Empty, String.Empty, false, -1, installAction)
        {
            IsGroup = true;
        }

        public string ProductName { get; private set; }
        public string InstalledVersion { get; private set; }
        public string AvailableVersion { get; private set; }
        public int BoListIndex { get; private set; }
        public double Size { get; private set; }
        public bool IsGroup { get; private set; }
        public FeatureCollection Children { get; private set; }

        /// <summary>
        /// True once the action was changed after construction; a group also when one of its features was.
        /// </summary>
        public bool IsInstallActionModified
        {
            get { return isInstallActionModified || Children.Any(child => child.IsInstallActionModified); }
        }

        /// <summary>
        /// A group hands a new action on to its features.
        /// </summary>
        public InstallType InstallAction
        {
            get { return installAction; }
            set
            {
                if (value != installAction)
                {
                    installAction = value;
                    isInstallActionModified = true;
                }
                foreach (Feature child in Children)
                {
                    child.InstallAction = value;
                }
            }
        }

        public void Initialize()
        {
            foreach (Feature child in Children)
            {
                child.Initialize();
            }
        }
    }

    public class FeatureCollection : ObservableCollection<Feature>
    {
        /// <summary>
        /// Inserts the feature in the order of the names
        /// </summary>
        public void AddAscending(Feature feature)
        {
            int index = 0;
            while (index < Count && String.Compare(this[index].ProductName, feature.ProductName, StringComparison.CurrentCulture) <= 0)
            {
                index++;
            }
            Insert(index, feature);
        }
    }
}
