/*
 * Tests BOinterface against a small feature list. The constructor serializes three features with
 * FeatureListSerializer and loads them through the string overload of GetProductsFromBO. Because
 * xUnit builds a new instance for each test, every test starts from a freshly loaded bo. The tests
 * read that list back as a two-level group tree, as filtered or searched flat lists, as an
 * overview of changes and as disk sizes, and some write choices back with SetProductsInBO before
 * reading again. The first test instead opens the sample container from BoHelperTests and releases
 * it after reading.
 */
using System.Linq;
using DTMSetup.BoHelper.XML.Features;
using DTMSetup.BoHelper.XML.Properties;
using DTMSetup.Ui.Data;
using DTMSetup.Ui.IndividualPages.ViewModels;
using MenuButton.Controls;
using Xunit;

namespace DTMSetup.Tests
{
    public class BOinterfaceTests
    {
        /// <summary>
        /// The grouping keys are the enum names as text, such as "Measuring". A feature lacking
        /// that property is expected under a group named "Property [Measuring] not found".
        /// </summary>
        private static readonly string Measuring = FeatureListGrouping.Measuring.ToString();
        private static readonly string Protocol = FeatureListGrouping.Protocol.ToString();
        private readonly BOinterface bo = new BOinterface();

        public BOinterfaceTests()
        {
            // Alpha: 1.0 installed, 1.1 available; Beta: 2.0 available; Gamma: 3.0 installed, no properties
            var list = new FeatureList
            {
                Feature = new[]
                {
                    Feature("Alpha", "Pressure", "HART", Item(1, 0, PackageStateType.Current, 10000000, 20000000), Item(1, 1, PackageStateType.Available, 12000000, 23000000)),
                    Feature("Beta", "Flow", "HART", Item(2, 0, PackageStateType.Available, 5000000, 15000000)),
                    Feature("Gamma", null, null, Item(3, 0, PackageStateType.Current, 1000000, 4000000))
                },
                Summary = new FeatureListSummary
                {
                    TotalDiskSpace = 250000000,
                    DeployedDiskSpace = new[] { new RequiredDiskSpaceTypeLocation { Path = "/opt", Size = 150000000 }, new RequiredDiskSpaceTypeLocation { Path = "/var", Size = 30000000 } }
                }
            };
            // Sizes here are in bytes. The expectations below read them in millions, so 250000000
            // becomes 250.
            bo.GetProductsFromBO(FeatureListSerializer.Serialize(list));
        }

        private static FeatureListFeature Feature(string name, string classification, string protocol, params PackagePropertiesType[] items)
        {
            if (classification != null)
            {
                // Only the first item of a feature gets Classification and Protocol. Gamma gets no
                // properties, which is what produces the "not found" groups.
                items[0].Properties = new[] { new PropertyType { Name = "Classification", Value = classification }, new PropertyType { Name = "Protocol", Value = protocol } };
            }
            return new FeatureListFeature { Name = name, FeatureItem = items };
        }

        private static PackagePropertiesType Item(int major, int minor, PackageStateType state, long packed, long deployed)
        {
            return new PackagePropertiesType { Version = new VersionType { Major = major, Minor = minor }, State = state, PackedSize = packed, DeployedSize = deployed };
        }

        private static string[] Names(FeatureCollection features)
        {
            return features.Select(f => f.ProductName).ToArray();
        }

        private static Feature Leaf(FeatureCollection tree, string name)
        {
            // The first SelectMany steps from the top groups to the second-level groups, and the
            // second steps on to their features. Single throws when the name is missing or occurs
            // twice.
            return tree.SelectMany(g => g.Children).SelectMany(g => g.Children).Single(f => f.ProductName == name);
        }

        [Fact]
        public void BuildsTheTreeOfTheSampleContainer()
        {
            var sample = new BOinterface();
            // A fresh Guid in the temp path keeps each run's .dtmlib file apart.
            Assert.True(sample.InitialiseContainer(BoHelperTests.Sample, System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".dtmlib"), BoHelperTests.Identifier, 1033));
            var tree = sample.GetProductsFromBO(Measuring, Protocol, true);
            sample.ReleaseContainer();
            Assert.Equal(new[] { "Flow", "Level", "Pressure" }, Names(tree));
            var promag = Leaf(tree, "Promag 50 / HART");
            Assert.Equal(InstallType.Install, promag.InstallAction);
            Assert.Equal("2.2.0.0", promag.AvailableVersion);
        }

        [Fact]
        public void GroupsByMeasuringAndByProtocolWithInitialActions()
        {
            var tree = bo.GetProductsFromBO(Measuring, Protocol, true);
            // Gamma has no properties, so it falls under the not-found group on both levels. That
            // group is expected after Flow and Pressure in the name order.
            Assert.Equal(new[] { "Flow", "Pressure", "Property [Measuring] not found" }, Names(tree));
            Assert.Equal(new[] { "Property [Protocol] not found" }, Names(tree[2].Children));
            Assert.Equal(InstallType.Update, Leaf(tree, "Alpha").InstallAction);
            Assert.Equal("1.0.0.0", Leaf(tree, "Alpha").InstalledVersion);
            Assert.Equal(InstallType.Install, Leaf(tree, "Beta").InstallAction);
            Assert.Equal(InstallType.Unchanged, Leaf(tree, "Gamma").InstallAction);

            tree = bo.GetProductsFromBO(Protocol, Measuring, false);
            // Swapping the keys puts Alpha and Beta under HART and Gamma under the Protocol
            // not-found group. Alpha stays Update even with the third argument false.
            Assert.Equal(new[] { "HART", "Property [Protocol] not found" }, Names(tree));
            Assert.Equal(new[] { "Flow", "Pressure" }, Names(tree[0].Children));
            Assert.Equal(InstallType.Update, Leaf(tree, "Alpha").InstallAction);
        }

        [Fact]
        public void ModifyModePreselectsNothing()
        {
            // With the fourth argument true, Beta is expected as Unchanged rather than Install.
            var tree = bo.GetProductsFromBO(Measuring, Protocol, true, true);
            Assert.Equal(InstallType.Unchanged, Leaf(tree, "Beta").InstallAction);
            Assert.Empty(bo.GetProductsFromBO());
        }

        [Fact]
        public void FiltersByStateAndSearchesByNamePrefix()
        {
            Assert.Equal(new[] { "Alpha" }, Names(bo.GetProductsFromBO("installed", true)));
            Assert.Equal(new[] { "Beta" }, Names(bo.GetProductsFromBO("NEW", false)));

            string firstFound = "none";
            // The search "aL" is expected to match Alpha by prefix regardless of case and to set
            // firstFound to it. "Alphabet" matches nothing and leaves firstFound at "none". An
            // empty search returns all three features.
            var found = bo.GetProductsFromBO("aL", ref firstFound, false);
            Assert.Equal(new[] { "Alpha" }, Names(found));
            Assert.Equal("Alpha", firstFound);
            firstFound = "none";
            Assert.Empty(bo.GetProductsFromBO("Alphabet", ref firstFound, false));
            Assert.Equal("none", firstFound);
            Assert.Equal(3, bo.GetProductsFromBO("", ref firstFound, false).Count);
        }

        [Fact]
        public void WritesChangedChoicesBackThroughGroups()
        {
            var tree = bo.GetProductsFromBO(Measuring, Protocol, true);
            // The group's setter hands Unchanged on to Alpha, the only feature under Pressure.
            // Beta, under Flow, keeps Install.
            tree.Single(g => g.ProductName == "Pressure").InstallAction = InstallType.Unchanged;
            Leaf(tree, "Gamma").InstallAction = InstallType.Remove;
            bo.SetProductsInBO(tree);

            // The tree is rebuilt with the keys swapped and the third argument false, so the
            // actions seen here are the ones SetProductsInBO stored rather than fresh initial
            // ones.
            var rebuilt = bo.GetProductsFromBO(Protocol, Measuring, false);
            Assert.Equal(InstallType.Unchanged, Leaf(rebuilt, "Alpha").InstallAction);
            Assert.Equal(InstallType.Install, Leaf(rebuilt, "Beta").InstallAction);
            Assert.Equal(InstallType.Remove, Leaf(rebuilt, "Gamma").InstallAction);
            // Gamma is set to Remove, but Beta is still Install, so not every feature is
            // uninstalled.
            Assert.False(bo.IsAllFeaturesUninstalled());
        }

        [Fact]
        public void OverviewListsTheModificationsWithSignedSizes()
        {
            var tree = bo.GetProductsFromBO(Measuring, Protocol, true);
            Leaf(tree, "Gamma").InstallAction = InstallType.Remove;
            bo.SetProductsInBO(tree);

            // Passing bo.XmlString back in is expected to yield a flat list of the changed
            // features in name order.
            var overview = bo.GetProductsFromBO(bo.XmlString);
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, Names(overview));
            Assert.Equal(new[] { InstallType.Update, InstallType.Install, InstallType.Remove }, overview.Select(f => f.InstallAction).ToArray());
            // The sizes work out as packed plus deployed, in millions. Beta: 5+15=20. Alpha:
            // (12+23)-(10+20)=5. Gamma, being removed, gives -(1+4)=-5.
            Assert.Equal(new[] { 5.0, 20.0, -5.0 }, overview.Select(f => f.Size));
            Assert.Equal(250.0 - 20.0, bo.GetBaseComponentSizeFromBO());
        }

        [Fact]
        public void ReportsDeployedSizesAndWhetherAllIsUninstalled()
        {
            var sizes = bo.GetDeployedSizesFromBO();
            Assert.Equal(new[] { "/opt", "/var" }, sizes.Select(s => s.Path));
            Assert.Equal(new long[] { 150000000, 30000000 }, sizes.Select(s => s.Size));
            // The total less the deployed locations: 250000000-150000000-30000000=70000000.
            Assert.Equal(70000000, bo.GetDeployedContainerSizeFromBO());
            var withoutDeployed = new BOinterface();
            withoutDeployed.GetProductsFromBO(FeatureListSerializer.Serialize(new FeatureList { Feature = new[] { Feature("Gamma", null, null, Item(3, 0, PackageStateType.Current, 1000000, 4000000)) }, Summary = new FeatureListSummary { TotalDiskSpace = 250000000 } }));
            // A summary without DeployedDiskSpace gives null locations. The container size is then
            // the whole TotalDiskSpace.
            Assert.Null(withoutDeployed.GetDeployedSizesFromBO());
            Assert.Equal(250000000, withoutDeployed.GetDeployedContainerSizeFromBO());
            Assert.False(bo.IsAllFeaturesUninstalled());
            // After RemoveAllFeatures, the same check that was false just before is expected to
            // turn true.
            bo.RemoveAllFeatures();
            Assert.True(bo.IsAllFeaturesUninstalled());
        }
    }
}
