// Stand-in for the maker's process step control (assembly ProcessStep), which is not served:
// the steps of the installer's pages and a plain control that lists them.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace ProcessStep
{
    public class Step
    {
        public Step(string name, string pageName)
        {
            Name = name;
            PageName = pageName;
        }

        public string Name { get; private set; }
        public string PageName { get; private set; }
    }

    public class StepCollection : ObservableCollection<Step>
    {
    }

    public class ProcessStepControl : ItemsControl
    {
    }
}
