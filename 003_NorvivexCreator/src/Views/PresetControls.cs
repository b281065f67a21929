/*
 * Groups one preset section's store and recall buttons, counter label, tab page and tree view, so
 * code can pass them around and reach them as a unit through read-only properties.
 */
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
    class PresetControls
    {
        private Button _storeButton;
        private Button _recallButton;
        private Label _counterLabel;
        private TabPage _tabPage;
        private TreeView _treevView;

        /// <summary>
        /// The references are stored as given; none are checked for null.
        /// </summary>
        public PresetControls(Button storeButton, Button recallButton, Label counterLabel, TabPage tabPage, TreeView treeView)
        {
            _storeButton = storeButton;
            _recallButton = recallButton;
            _counterLabel = counterLabel;
            _tabPage = tabPage;
            _treevView = treeView;
        }

        public Button StoreButton
        {
            get { return _storeButton; }
        }

        public Button RecallButton
        {
            get { return _recallButton; }
        }

        public Label CounterLabel
        {
            get { return _counterLabel; }
        }

        public TabPage TabPage
        {
            get { return _tabPage; }
        }

        public TreeView TreeView
        {
            get { return _treevView; }
        }
    }
}
