/*
 * Turns the feature data held in boFeatures into FeatureCollection lists for the setup UI, and
 * writes the user's choices back into that data. Every GetProductsFromBO overload walks
 * boFeatures.Feature in order. For each feature it derives an installed version (the first package
 * item in state Current) and an available version (the highest item version), picks an
 * InstallType, and adds a Feature that carries the feature's position in the list. SetProductsInBO
 * later uses that position to find the right entry. An install action is stored as NewState and
 * NewStateSpecified on the package items: SetInstallTypeInBO writes these fields and
 * GetUserInstallType decodes them, so the two must stay in step. When boFeatures is null, the
 * readers return an empty list, zero, null or true instead of reading anything.
 */
namespace DTMSetup.Ui.Data
{
    using MenuButton.Controls;
    using DTMSetup.BoHelper.BOinterface;
    using DTMSetup.BoHelper.XML.Features;
    using DTMSetup.BoHelper.XML.Properties;
    using DTMSetup.Ui.IndividualPages.ViewModels;
    using SelectionTree;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class BOinterface : BOinterfaceBase
    {
        /// <summary>
        /// Passes text log format and debug log level to the base constructor.
        /// </summary>
        public BOinterface()
            : base(LogFormat.Text, LogLevel.Debug)
        {
        }

        /// <summary>
        /// Reads product informations from the BO
        /// and transfers all the data into
        /// the featurelist. From this info, the
        /// featurelist can be represented in
        /// a customered GUI
        /// </summary>
        /// <param name="mainGroup">grouping of the feature list</param>
        /// <returns>feature list with products</returns>
        public FeatureCollection GetProductsFromBO(string mainGroup, string subGroup, bool initial, bool isModify = false)
        {
            FeatureCollection featureList = new FeatureCollection();
            // new Version() is 0.0 and serves as the "no version" marker throughout; a marker
            // version is shown as an empty string rather than "0.0".
            Version nullVersion = new Version();

            if (this.boFeatures != null)
            {
                // idx starts at -1 and is raised first thing in each pass, so it equals the
                // feature's position in boFeatures.Feature; that position goes into each Feature
                // so SetProductsInBO can index back into the same list.
                int idx = -1;
                foreach (FeatureListFeature boFeature in this.boFeatures.Feature)
                {
                    #region read Attributes from boFeature

                    idx++;
                    Version installedVersion = GetInstalledVersion(boFeature);
                    Version availableVersion = GetAvailableVersion(boFeature);
                    String featureName = GetFeatureName(boFeature);
                    String featureType = String.Empty;
                    String featureProtocol = String.Empty;
                    // With Measuring grouping the Classification property names the outer group
                    // and Protocol the inner one; Protocol grouping swaps them. For any other
                    // mainGroup both stay empty, so every feature lands in a single group named by
                    // the empty string.
                    if (mainGroup == FeatureListGrouping.Measuring.ToString())
                    {
                        featureType = GetFeatureType(boFeature);
                        featureProtocol = GetFeatureProtocol(boFeature);
                    }
                    else if (mainGroup == FeatureListGrouping.Protocol.ToString())
                    {
                        featureType = GetFeatureProtocol(boFeature);
                        featureProtocol = GetFeatureType(boFeature);
                    }

                    InstallType installAction = InstallType.Unchanged;
                    // On the initial pass of a modify run nothing is derived or written and every
                    // action is Unchanged. On other initial passes the action comes from the
                    // versions and is stored in the BO at once, so later non-initial calls read it
                    // back through GetUserInstallType.
                    if (initial)
                    {
                        if (isModify)
                        {
                            installAction = InstallType.Unchanged;
                        }
                        else
                        {
                            installAction = GetInitialInstallType(installedVersion, availableVersion);
                            this.SetInstallTypeInBO(boFeature, installAction);
                        }
                    }
                    else
                    {
                        installAction = GetUserInstallType(boFeature);
                    }

                    #endregion

                    // create feature group
                    FeatureCollection featureGroup = this.GetFeatureGroup(featureList, installAction, featureType, featureProtocol);

                    // add feature to group
                    featureGroup.AddAscending(new Feature(featureName,
                                                          installedVersion.Equals(nullVersion) ? "" : installedVersion.ToString(),
                                                          availableVersion.Equals(nullVersion) ? "" : availableVersion.ToString(),
                                                          false,
                                                          idx,
                                                          installAction));
                }

                // Calls Initialize on each top-level entry, which here are the groups.
                this.InitialiseFeatureCollection(featureList);
            }

            return featureList;
        }

        /// <summary>
        /// Reads product information from the BO
        /// and transfers all the data into
        /// the feature list. From this info, the
        /// feature list can be represented in
        /// the summary of modifications
        /// </summary>
        /// <param name="xmlFeatureList">feature list as xml</param>
        /// <returns>feature list with products</returns>
        public FeatureCollection GetProductsFromBO(String xmlFeatureList)
        {
            // CreateFeatureObjects is called with the XML first; the parameterless overload then
            // reads boFeatures.
            this.CreateFeatureObjects(xmlFeatureList);

            return this.GetProductsFromBO();
        }

        /// <summary>
        /// Builds the flat summary list: only features with a pending Install, Update, Repair or
        /// Remove are added, each with its size change in MB. Actions are only read from the BO
        /// here, never written.
        /// </summary>
        public FeatureCollection GetProductsFromBO()
        {
            FeatureCollection featureList = new FeatureCollection();
            Version nullVersion = new Version();

            if (this.boFeatures != null)
            {
                int idx = -1;
                foreach (FeatureListFeature boFeature in this.boFeatures.Feature)
                {
                    #region read Attributes from boFeature

                    idx++;
                    Version installedVersion = GetInstalledVersion(boFeature);
                    Version availableVersion = GetAvailableVersion(boFeature);
                    String featureName = GetFeatureName(boFeature);
                    InstallType installAction = GetUserInstallType(boFeature);
                    // The size is computed for every feature, though only included ones use it.
                    Double featureSize = GetFeatureSize(boFeature, installAction);

                    #endregion

                    if (this.IsIncludedInOverview(installAction))
                    {
                        // add feature to group
                        featureList.AddAscending(new Feature(featureName,
                                                             installedVersion.Equals(nullVersion) ? "" : installedVersion.ToString(),
                                                             availableVersion.Equals(nullVersion) ? "" : availableVersion.ToString(),
                                                             false,
                                                             idx,
                                                             installAction,
                                                             featureSize));
                    }
                }

                this.InitialiseFeatureCollection(featureList);
            }

            return featureList;
        }

        /// <summary>
        /// Builds a flat list filtered by state. "installed" (any case) keeps installed features
        /// that have a newer available version; "new" keeps features that are not installed but
        /// have one; any other value yields an empty list. On the initial pass every feature's
        /// action is still written to the BO, including features the filter drops. Entries here do
        /// not pass through InitialiseFeatureCollection.
        /// </summary>
        public FeatureCollection GetProductsFromBO(String state, bool initial)
        {
            FeatureCollection featureList = new FeatureCollection();
            Version nullVersion = new Version();

            if (this.boFeatures != null)
            {
                int idx = -1;
                foreach (FeatureListFeature boFeature in this.boFeatures.Feature)
                {
                    #region read Attributes from boFeature

                    idx++;
                    Version installedVersion = GetInstalledVersion(boFeature);
                    Version availableVersion = GetAvailableVersion(boFeature);
                    String featureName = GetFeatureName(boFeature);
                    InstallType installAction = InstallType.Unchanged;
                    if (initial)
                    {
                        installAction = GetInitialInstallType(installedVersion, availableVersion);
                        SetInstallTypeInBO(boFeature, installAction);
                    }
                    else
                    {
                        installAction = GetUserInstallType(boFeature);
                    }

                    #endregion

                    if (this.IsIncludedInSelectionTree(installedVersion, availableVersion, state))
                    {
                        // add feature to group
                        featureList.AddAscending(new Feature(featureName,
                                                             installedVersion.Equals(nullVersion) ? "" : installedVersion.ToString(),
                                                             availableVersion.Equals(nullVersion) ? "" : availableVersion.ToString(),
                                                             false,
                                                             idx,
                                                             installAction));
                    }
                }
            }

            return featureList;
        }

        /// <summary>
        /// Builds a flat list of features whose name starts with searchName, ignoring case; a null
        /// or empty searchName keeps all. firstFound receives the first match in BO list order, not
        /// in the sorted order of the result. If nothing matches, the caller's value is left as it
        /// was.
        /// </summary>
        public FeatureCollection GetProductsFromBO(String searchName, ref String firstFound, bool initial)
        {
            FeatureCollection featureList = new FeatureCollection();
            Version nullVersion = new Version();

            if (this.boFeatures != null)
            {
                int idx = -1;
                bool isFirstFound = false;
                foreach (FeatureListFeature boFeature in this.boFeatures.Feature)
                {
                    #region read Attributes from boFeature

                    idx++;
                    Version installedVersion = GetInstalledVersion(boFeature);
                    Version availableVersion = GetAvailableVersion(boFeature);
                    String featureName = GetFeatureName(boFeature);
                    InstallType installAction = InstallType.Unchanged;
                    if (initial)
                    {
                        installAction = GetInitialInstallType(installedVersion, availableVersion);
                        SetInstallTypeInBO(boFeature, installAction);
                    }
                    else
                    {
                        installAction = GetUserInstallType(boFeature);
                    }

                    #endregion

                    if (this.IsIncludedInSelectionTree(featureName, searchName))
                    {
                        if (!isFirstFound)
                        {
                            firstFound = featureName;
                            isFirstFound = true;
                        }
                        // add feature to group
                        featureList.AddAscending(new Feature(featureName,
                                                             installedVersion.Equals(nullVersion) ? "" : installedVersion.ToString(),
                                                             availableVersion.Equals(nullVersion) ? "" : availableVersion.ToString(),
                                                             false,
                                                             idx,
                                                             installAction));
                    }
                }
            }

            return featureList;
        }

        /// <summary>
        /// Writes back only entries flagged IsInstallActionModified. A group recurses into its
        /// children, but an unflagged group is skipped together with all its children. A leaf is
        /// written only when its BoListIndex is zero or more, so group entries, which have no BO
        /// position, are never indexed.
        /// </summary>
        public void SetProductsInBO(FeatureCollection FeatureList)
        {
            if (this.boFeatures != null)
            {
                foreach (Feature ft in FeatureList)
                {
                    if (ft.IsInstallActionModified == true)
                    {
                        if (ft.IsGroup == true)
                        {
                            this.SetProductsInBO(ft.Children);
                        }
                        else if (ft.BoListIndex >= 0)
                        {
                            FeatureListFeature boFeature = this.boFeatures.Feature[ft.BoListIndex];

                            this.SetInstallTypeInBO(boFeature, ft.InstallAction);
                        }
                    }
                }
            }

            // recreate featureXML
            this.CreateFeatureXML();
        }

        /// <summary>
        /// Takes the summary total divided by 1,000,000 and subtracts the size change of each
        /// pending feature. Example: total 500,000,000 gives 500, and one Install of 20,000,000
        /// packed plus 30,000,000 deployed (50) leaves 450. A Remove has a negative change, so it
        /// adds its size back.
        /// </summary>
        public Double GetBaseComponentSizeFromBO()
        {
            Double baseComponentSize = 0.0;

            if (this.boFeatures != null)
            {
                baseComponentSize = this.boFeatures.Summary.TotalDiskSpace / 1000000.0;
                foreach (FeatureListFeature boFeature in this.boFeatures.Feature)
                {
                    InstallType installAction = GetUserInstallType(boFeature);
                    Double featureSize = GetFeatureSize(boFeature, installAction);

                    if (this.IsIncludedInOverview(installAction))
                    {
                        baseComponentSize = baseComponentSize - featureSize;
                    }
                }
            }

            return baseComponentSize;
        }

        public RequiredDiskSpaceTypeLocation[] GetDeployedSizesFromBO()
        {
            RequiredDiskSpaceTypeLocation[] deployedSizes = null;
            int index = 0;

            // Returns a new array with Path and Size copied into fresh objects, or null when there
            // is no feature data or no DeployedDiskSpace.
            if (this.boFeatures != null && this.boFeatures.Summary.DeployedDiskSpace != null)
            {
                deployedSizes = new RequiredDiskSpaceTypeLocation[this.boFeatures.Summary.DeployedDiskSpace.Count()];
                foreach (RequiredDiskSpaceTypeLocation sizes in this.boFeatures.Summary.DeployedDiskSpace)
                {
                    deployedSizes[index++] = new RequiredDiskSpaceTypeLocation
                    {
                        Path = sizes.Path,
                        Size = sizes.Size
                    };
                }
            }

            return deployedSizes;
        }

        /// <summary>
        /// Returns TotalDiskSpace minus the sum of all DeployedDiskSpace sizes, with no unit
        /// conversion, unlike GetBaseComponentSizeFromBO. Example: total 800 with deployed 300 and
        /// 200 gives 300.
        /// </summary>
        public long GetDeployedContainerSizeFromBO()
        {
            long deployedContainerSize = 0;

            if (this.boFeatures != null)
            {
                long deployedSizes = 0;
                // Without deployed data, the whole total is the container size.
                foreach (RequiredDiskSpaceTypeLocation sizes in this.boFeatures.Summary.DeployedDiskSpace ?? new RequiredDiskSpaceTypeLocation[0])
                {
                    deployedSizes += sizes.Size;
                }

                deployedContainerSize = this.boFeatures.Summary.TotalDiskSpace - deployedSizes;
            }

            return deployedContainerSize;
        }

        /// <summary>
        /// True unless some feature still counts as installed once its pending NewState changes are
        /// taken into account; an empty feature list also gives true.
        /// </summary>
        public Boolean IsAllFeaturesUninstalled()
        {
            Boolean isAllUninstalled = true;

            if (this.boFeatures != null)
            {
                foreach (FeatureListFeature boFeature in this.boFeatures.Feature)
                {
                    if (this.IsFeatureInstalled(boFeature))
                    {
                        isAllUninstalled = false;
                        break;
                    }
                }
            }

            return isAllUninstalled;
        }

        /// <summary>
        /// helper to initialise features with "fontIcon", colors and left border colors
        /// </summary>
        /// <param name="featureList"></param>
        private void InitialiseFeatureCollection(FeatureCollection featureList)
        {
            if (featureList.Count > 0)
            {
                foreach (Feature ft in featureList)
                {
                    ft.Initialize();
                }
            }
        }

        /// <summary>
        /// creates a group for the features by using the mainGroupName and subGroupName
        /// they must be exactly the same name properties as the feature
        /// </summary>
        /// <param name="FeatureList"></param>
        /// <param name="mainGroupName"></param>
        /// <param name="subGroupName"></param>
        /// <returns>a feature collection</returns>
        private FeatureCollection GetFeatureGroup(FeatureCollection FeatureList, InstallType installAction, String mainGroupName, String subGroupName)
        {
            // Looks for a top-level entry whose ProductName equals mainGroupName. With no
            // subgroup, that entry's Children is the target; otherwise the method recurses into
            // those children with subGroupName as the main name, which finds or creates the
            // subgroup there. If several entries match, the last one wins. Example: type "Flow"
            // with protocol "HART" first creates Flow > HART; a second feature with the same pair
            // finds Flow and then HART. null is returned only when FeatureList is null.
            FeatureCollection featureGroup = null;

            if (FeatureList != null)
            {
                foreach (Feature ft in FeatureList)
                {
                    if (ft.ProductName == mainGroupName)
                    {
                        if (String.IsNullOrEmpty(subGroupName))
                        {
                            featureGroup = ft.Children;
                        }
                        else
                        {
                            featureGroup = this.GetFeatureGroup(ft.Children, installAction, subGroupName, "");
                        }
                    }
                }

                // No match, so the main group (and the subgroup, if one is named) is created,
                // inserted in ascending order, and its child list is returned.
                if (featureGroup == null)
                {
                    Feature mainGroup = new Feature(mainGroupName, installAction);
                    FeatureList.AddAscending(mainGroup);

                    if (String.IsNullOrEmpty(subGroupName))
                    {
                        featureGroup = mainGroup.Children;
                    }
                    else
                    {
                        Feature subGroup = new Feature(subGroupName, installAction);
                        mainGroup.Children.AddAscending(subGroup);

                        featureGroup = subGroup.Children;
                    }
                }
            }

            return featureGroup;
        }

        private bool IsIncludedInOverview(InstallType instType)
        {
            Boolean isIncluded = false;

            // Only these four actions change the system; Unchanged features stay out of the
            // summary and out of the size sums.
            if (instType == InstallType.Install ||
                instType == InstallType.Update ||
                instType == InstallType.Repair ||
                instType == InstallType.Remove)
            {
                isIncluded = true;
            }

            return isIncluded;
        }

        private Boolean IsIncludedInSelectionTree(Version installed, Version available, String state)
        {
            Boolean isIncluded = false;
            Version nullVersion = new Version();

            if (String.Compare(state, "installed", true) == 0)
            {
                if (installed != nullVersion && available > installed)
                {
                    isIncluded = true;
                }
            }
            else if (String.Compare(state, "new", true) == 0)
            {
                // A feature counts as new when its installed version is the 0.0 marker and a
                // higher version is available.
                if (installed == nullVersion && available > installed)
                {
                    isIncluded = true;
                }
            }

            return isIncluded;
        }

        private Boolean IsIncludedInSelectionTree(String name, String token)
        {
            Boolean isIncluded = true;

            // A null or empty token matches every name. Otherwise the name's first token-length
            // characters are compared with the token, ignoring case. Example: "Promass" with
            // "prom" matches.
            if (!String.IsNullOrEmpty(token))
            {
                int tokenLength = token.Length;

                if (tokenLength <= name.Length)
                {
                    if (String.Compare(name.Substring(0, tokenLength), token, true) != 0)
                    {
                        isIncluded = false;
                    }
                }
                else
                {
                    // The token is longer than the name; Substring(0, tokenLength) is the whole
                    // token, so the whole name is compared with the whole token.
                    if (String.Compare(name, token.Substring(0, tokenLength), true) != 0)
                    {
                        isIncluded = false;
                    }
                }
            }

            return isIncluded;
        }

        /// <summary>
        /// finds latest version from a given feature
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        private Version GetAvailableVersion(FeatureListFeature feature)
        {
            // Scans all items and keeps the highest version, starting from the 0.0 marker; with no
            // items the marker itself is returned.
            Version version = new Version();
            foreach (PackagePropertiesType featureItem in feature.FeatureItem)
            {
                Version availableVersion = new Version(featureItem.Version.Major, featureItem.Version.Minor,
                                                       featureItem.Version.Build, featureItem.Version.Revision);
                if (availableVersion > version)
                {
                    version = availableVersion;
                }
            }

            return version;
        }

        /// <summary>
        /// finds current version from a given feature
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        private Version GetInstalledVersion(FeatureListFeature feature)
        {
            // Returns the version of the first item whose State is Current, or the 0.0 marker when
            // no item is Current.
            Version blankVersion = new Version();

            foreach (PackagePropertiesType featureItem in feature.FeatureItem)
            {
                if (featureItem.State == PackageStateType.Current)
                {
                    return new Version(featureItem.Version.Major, featureItem.Version.Minor,
                                       featureItem.Version.Build, featureItem.Version.Revision);
                }
            }
            return blankVersion;
        }

        /// <summary>
        /// Uses the same highest-version scan as GetAvailableVersion but returns the item itself.
        /// Because the test is a strict &gt;, the first of several equal versions wins. Returns
        /// null when no item beats the 0.0 start.
        /// </summary>
        private PackagePropertiesType GetAvailableFeatureItem(FeatureListFeature feature)
        {
            Version newestVersion = new Version();

            int index = -1;
            int newestIndex = -1;
            foreach (PackagePropertiesType featureItem in feature.FeatureItem)
            {
                index++;
                Version availableVersion = new Version(featureItem.Version.Major, featureItem.Version.Minor,
                                                       featureItem.Version.Build, featureItem.Version.Revision);
                if (availableVersion > newestVersion)
                {
                    newestVersion = availableVersion;
                    newestIndex = index;
                }
            }

            if (newestIndex <= -1)
            {
                return null;
            }

            return feature.FeatureItem[newestIndex];
        }

        /// <summary>
        /// Returns the first item whose State is Current, or null; GetInstalledVersion uses the
        /// same rule.
        /// </summary>
        private PackagePropertiesType GetInstalledFeatureItem(FeatureListFeature feature)
        {
            foreach (PackagePropertiesType featureItem in feature.FeatureItem)
            {
                if (featureItem.State == PackageStateType.Current)
                {
                    return featureItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the disk change of an action in MB, found by dividing by 1,000,000. Install and
        /// Repair add the newest item's packed plus deployed size; Update subtracts the installed
        /// item's sizes and adds the newest item's; Remove subtracts the installed item's sizes.
        /// Example: an Update from 40,000,000 to 55,000,000 gives 15.
        /// </summary>
        private Double GetFeatureSize(FeatureListFeature feature, InstallType action)
        {
            Double size = 0.0;
            PackagePropertiesType instDefInst = null;
            PackagePropertiesType instDefAvail = null;

            switch (action)
            {
                case InstallType.Install:
                case InstallType.Repair:
                    instDefAvail = this.GetAvailableFeatureItem(feature);
                    size = size + (instDefAvail.PackedSize + instDefAvail.DeployedSize);
                    break;
                case InstallType.Update:
                    instDefInst = this.GetInstalledFeatureItem(feature);
                    if (instDefInst != null)
                    {
                        size = size - (instDefInst.PackedSize + instDefInst.DeployedSize);
                    }
                    instDefAvail = this.GetAvailableFeatureItem(feature);
                    size = size + (instDefAvail.PackedSize + instDefAvail.DeployedSize);
                    break;
                case InstallType.Remove:
                    instDefInst = this.GetInstalledFeatureItem(feature);
                    if (instDefInst != null)
                    {
                        size = size - (instDefInst.PackedSize + instDefInst.DeployedSize);
                    }
                    break;
                case InstallType.Unchanged:
                default:
                    break;
            }

            return size / 1000000;
        }

        private String GetFeatureName(FeatureListFeature feature)
        {
            return feature.Name;
        }

        /// <summary>
        /// Reads the Classification property of the first package item only. A missing or empty
        /// value is replaced by placeholder text, so that text becomes a group name.
        /// </summary>
        private String GetFeatureType(FeatureListFeature feature)
        {
            String type = String.Empty;

            PackagePropertiesType instDef = feature.FeatureItem[0];
            if (instDef.Properties != null)
            {
                foreach (PropertyType property in instDef.Properties)
                {
                    if (property.Name == "Classification")
                    {
                        type = property.Value;
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(type))
            {
                type = "Property [Measuring] not found";
            }

            return type;
        }

        /// <summary>
        /// Same lookup as GetFeatureType but for the Protocol property, with its own placeholder
        /// text.
        /// </summary>
        private String GetFeatureProtocol(FeatureListFeature feature)
        {
            String protocol = String.Empty;

            PackagePropertiesType instDef = feature.FeatureItem[0];
            if (instDef.Properties != null)
            {
                foreach (PropertyType property in instDef.Properties)
                {
                    if (property.Name == "Protocol")
                    {
                        protocol = property.Value;
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(protocol))
            {
                protocol = "Property [Protocol] not found";
            }

            return protocol;
        }

        private InstallType GetInitialInstallType(Version installed, Version available)
        {
            InstallType installAction = InstallType.Unchanged;
            Version nullVersion = new Version();

            if (installed == nullVersion && available != nullVersion)
            {
                installAction = InstallType.Install;
            }
            else if (installed != nullVersion && available != nullVersion && available > installed)
            {
                installAction = InstallType.Update;
            }

            return installAction;
        }

        /// <summary>
        /// Decodes the pending action from the NewState fields that SetInstallTypeInBO writes. With
        /// nothing installed, the result is Install only when the newest item's NewState is Current
        /// and differs from its State. When the installed item is not the newest, installed going
        /// Absent with the newest going Current means Update, and installed going Absent with the
        /// newest keeping its State means Remove. When the installed item is the newest, only
        /// NewState Absent means Remove. Every other combination gives Unchanged, and Repair is
        /// never returned.
        /// </summary>
        private InstallType GetUserInstallType(FeatureListFeature feature)
        {
            InstallType installAction = InstallType.Unchanged;

            PackagePropertiesType instDefInst = this.GetInstalledFeatureItem(feature);
            PackagePropertiesType instDefAvail = this.GetAvailableFeatureItem(feature);

            if (instDefInst == null)
            {
                if (instDefAvail.NewState == instDefAvail.State)
                {
                    installAction = InstallType.Unchanged;
                }
                else if (instDefAvail.NewState == PackageStateType.Current)
                {
                    installAction = InstallType.Install;
                }
                else
                {
                    installAction = InstallType.Unchanged;
                }
            }
            else
            {
                if (instDefAvail != instDefInst)
                {
                    // Neither item has a real pending change: either NewState equals State or
                    // NewState was never set.
                    if ((instDefInst.NewState == instDefInst.State || !instDefInst.NewStateSpecified) &&
                        (instDefAvail.NewState == instDefAvail.State || !instDefAvail.NewStateSpecified))
                    {
                        installAction = InstallType.Unchanged;
                    }
                    else if (instDefInst.NewState == PackageStateType.Absent)
                    {
                        if (instDefAvail.NewState == PackageStateType.Current)
                        {
                            installAction = InstallType.Update;
                        }
                        else if (instDefAvail.NewState == instDefAvail.State)
                        {
                            installAction = InstallType.Remove;
                        }
                        else
                        {
                            installAction = InstallType.Unchanged;
                        }
                    }
                }
                else
                {
                    if (instDefInst.NewState == instDefInst.State || !instDefInst.NewStateSpecified)
                    {
                        installAction = InstallType.Unchanged;
                    }
                    else if (instDefInst.NewState == PackageStateType.Absent)
                    {
                        installAction = InstallType.Remove;
                    }
                    else
                    {
                        installAction = InstallType.Unchanged;
                    }
                }
            }

            return installAction;
        }

        /// <summary>
        /// Reports whether a feature will be present after pending changes. An installed item not
        /// set to go Absent counts as installed. An installed item that is going Absent counts only
        /// if the newest item is set to Available or Current, and a feature with nothing installed
        /// counts on the same condition. When the installed item is also the newest, a pending
        /// removal makes its NewState Absent, so the result is false.
        /// </summary>
        private Boolean IsFeatureInstalled(FeatureListFeature feature)
        {
            Boolean isInstalled = false;

            PackagePropertiesType instDefInst = this.GetInstalledFeatureItem(feature);
            PackagePropertiesType instDefAvail = this.GetAvailableFeatureItem(feature);
            if (instDefInst != null)
            {
                if (instDefInst.NewState == PackageStateType.Absent && instDefInst.NewStateSpecified)
                {
                    if ((instDefAvail.NewState == PackageStateType.Available || instDefAvail.NewState == PackageStateType.Current) &&
                        instDefAvail.NewStateSpecified)
                    {
                        isInstalled = true;
                    }
                }
                else
                {
                    isInstalled = true;
                }
            }
            else
            {
                if (instDefAvail.NewState == PackageStateType.Available || instDefAvail.NewState == PackageStateType.Current)
                {
                    if (instDefAvail.NewStateSpecified)
                    {
                        isInstalled = true;
                    }
                }
            }

            return isInstalled;
        }

        /// <summary>
        /// Stores an action as NewState values with NewStateSpecified set. Unchanged resets both
        /// items to their own State, and Install and Repair mark the newest item Current. Update
        /// acts only when the newest item differs from the installed one, marking the installed
        /// item Absent and the newest Current. Remove marks the installed item Absent and resets a
        /// distinct newest item to its own State. Any other value returns without changes.
        /// </summary>
        private void SetInstallTypeInBO(FeatureListFeature feature, InstallType installType)
        {
            PackagePropertiesType instDefInst = null;
            PackagePropertiesType instDefAvail = null;

            switch (installType)
            {
                case InstallType.Unchanged:
                    instDefInst = this.GetInstalledFeatureItem(feature);
                    instDefAvail = this.GetAvailableFeatureItem(feature);

                    if (instDefInst != null)
                    {
                        instDefInst.NewStateSpecified = true;
                        instDefInst.NewState = instDefInst.State;
                    }

                    instDefAvail.NewStateSpecified = true;
                    instDefAvail.NewState = instDefAvail.State;

                    break;
                case InstallType.Install:
                case InstallType.Repair:
                    instDefAvail = this.GetAvailableFeatureItem(feature);

                    instDefAvail.NewStateSpecified = true;
                    instDefAvail.NewState = PackageStateType.Current;
                    break;
                case InstallType.Update:
                    instDefInst = this.GetInstalledFeatureItem(feature);
                    instDefAvail = this.GetAvailableFeatureItem(feature);

                    // When the installed item is already the newest, Update writes nothing.
                    if (instDefAvail != instDefInst)
                    {
                        if (instDefInst != null)
                        {
                            instDefInst.NewStateSpecified = true;
                            instDefInst.NewState = PackageStateType.Absent;
                        }

                        instDefAvail.NewStateSpecified = true;
                        instDefAvail.NewState = PackageStateType.Current;
                    }

                    break;
                case InstallType.Remove:
                    instDefInst = this.GetInstalledFeatureItem(feature);
                    instDefAvail = this.GetAvailableFeatureItem(feature);

                    if (instDefInst != null)
                    {
                        instDefInst.NewStateSpecified = true;
                        instDefInst.NewState = PackageStateType.Absent;
                    }

                    if (instDefAvail != instDefInst)
                    {
                        instDefAvail.NewStateSpecified = true;
                        instDefAvail.NewState = instDefAvail.State;
                    }

                    break;
                default:
                    return;
            }
        }
    }
}
