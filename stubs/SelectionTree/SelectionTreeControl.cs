// Stand-in for the maker's selection tree control (assembly SelectionTree), which is not served:
// a plain tree view with the member the setup pages call.
using System.Windows.Controls;

namespace SelectionTree
{
    public class SelectionTreeControl : TreeView
    {
        /// <summary>
        /// Expands the node at that position
        /// </summary>
        public void Expand(int index)
        {
            var node = ItemContainerGenerator.ContainerFromIndex(index) as TreeViewItem;
            if (node != null)
            {
                node.IsExpanded = true;
            }
        }
    }
}
