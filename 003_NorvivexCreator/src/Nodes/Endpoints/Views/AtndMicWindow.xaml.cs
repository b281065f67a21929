/*
 * Sets up a microphone node window from a DanteMicViewModel. It fills the gain choices from an
 * enum and hides one button for certain node types.
 */
using Norvivex.Creator.Messages.Enumerations;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using System;
using System.Linq;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for AtndMicWindow.xaml
    /// </summary>
    public partial class AtndMicWindow : StandardSPModuleNodeWindow
    {
        public AtndMicWindow(DanteMicViewModel vm) : base(vm)
        {
            InitializeComponent();
            // Lists every DanteMicGainType value in declaration order, so a new enum member shows
            // up here without further changes.
            ComboBoxGain.ItemsSource = Enum.GetValues(typeof(DanteMic.DanteMicGainType)).Cast<DanteMic.DanteMicGainType>();
            if (vm.TypeNumber == (int)NodeType.AboveTableNdMic || vm.TypeNumber == (int)NodeType.AboveTablePoeNdMic)
                this.ButtonPhantomPower.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
