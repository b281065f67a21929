/*
 * Holds the clear button, counter label, tab page and tree view that one group view works with;
 * the button and label can be replaced later, while the tab page and tree view are fixed at
 * construction.
 */
using System.Windows.Forms;

namespace Norvivex.Creator.PanelObjects.Groups.Views
{
    class GroupControls
    {
        public Button ClearButton { get; set; }

        public Label  CounterLabel{ get; set; }

        public TabPage TabPage { get; private set; }

        public TreeView TreeView { get; private set; }

        public GroupControls( Button clearButton, Label counterLabel, TabPage tabPage, TreeView treeView )
        {
            ClearButton = clearButton;
            CounterLabel = counterLabel;
            TabPage = tabPage;
            TreeView = treeView;
        }
    }
}
