/*
 * Names the ways a feature list can be grouped or filtered.
 */
using DTMSetup.Ui.Data;
using SelectionTree;

namespace DTMSetup.Ui.IndividualPages.ViewModels
{
    public enum FeatureListGrouping
    {
        Measuring,
        Protocol,
        State,
        Search
    }
}
