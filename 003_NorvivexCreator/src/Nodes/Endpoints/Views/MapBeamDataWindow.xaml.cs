/*
 * A dialog where the user checks entries in a list and can ask for a number of new nodes, for
 * received beam configuration data. The window is its own DataContext, and it raises
 * PropertyChanged for OkEnabled whenever an enabled item or the new-nodes checkbox changes state,
 * so the OK button's binding refreshes. A caller sets Items and ModuleCount and shows the dialog.
 * When DialogResult is true, it reads the checked Items and NewItems.
 */
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using System;
using System.ComponentModel;
using System.Windows;
using System.Linq;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for MapBeamDataWindow.xaml
    /// </summary>
    public partial class MapBeamDataWindow: Window, INotifyPropertyChanged
    {
        private int moduleCount;
        public event PropertyChangedEventHandler PropertyChanged;
        public MapBeamDataWindow()
        {
            InitializeComponent();
            // Using the window itself as DataContext lets the XAML bind directly to OkEnabled and
            // the window's other properties.
            this.DataContext = this;
            CheckNewNodes.Checked += Item_CheckStateChanged;
            CheckNewNodes.Unchecked += Item_CheckStateChanged;
        }

        /// <summary>
        /// Convenience property for getting or setting the checkable items shown in the list
        /// </summary>
        public CheckableItem[] Items
        {
            get => ListCheckBoxes.Items.OfType<CheckableItem>().ToArray();
            set
            {
                // Becomes true once any enabled item is seen. Only enabled items get the
                // state-change handler, so disabled items never trigger a refresh of OkEnabled.
                var ifFoundButNotPresentInput = false;
                ListCheckBoxes.Items.Clear();
                foreach (var item in value)
                {
                    ListCheckBoxes.Items.Add(item);
                    if (item.IsEnabled)
                    {
                        ifFoundButNotPresentInput = true;
                        item.CheckStateChanged += Item_CheckStateChanged;
                    }
                }
                if (!ifFoundButNotPresentInput)
                {
                    // automatically check the NewNodes box if nothing could be found
                    CheckNewNodes.IsChecked = true;
                }
            }
        }

        private void Item_CheckStateChanged(object sender, EventArgs e)
        {
            NotifyPropertyChanged(nameof(OkEnabled));
        }

        private void NotifyPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// # of modules for the beam data received
        /// </summary>
        public int ModuleCount
        {
            get => moduleCount;
            set
            {
                moduleCount = value;
                // Rewrites the intro text on every assignment, even when the value is unchanged.
                UpdateIntroTextBlock();
            }
        }
        /// <summary>
        /// Example: no item is checked, the new-nodes box is checked and the up-down shows 2, so
        /// NewItems is 2 and OK is enabled. If the up-down is empty, NewItems is 0 and OK stays
        /// disabled.
        /// </summary>
        public bool OkEnabled => Items.Any(x => x.IsChecked) || (NewItems > 0);

        private void UpdateIntroTextBlock()
        {
            TextIntro.Text = $"Beam configuration data has been received for a {ModuleCount} module array.";
        }

        /// <summary>
        /// Returns the number of new Nodes to add (if any)
        /// </summary>
        public int NewItems
        {
            get
            {
                if (CheckNewNodes.IsChecked == true)
                {
                    // An empty up-down value counts as zero new nodes.
                    return UpDownNewNode.Value ?? 0;
                }

                return 0;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
