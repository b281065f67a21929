/*
 * Exposes the main window's audio, network and logic wire colours to WPF bindings. It holds no
 * copies, so each getter reads the form and each setter writes the form first and then raises
 * PropertyChanged for that one property.
 */
using System.Drawing;

namespace Norvivex.Creator.General.ViewModels
{
    /// <summary>
    /// The wire colour window's colours of audio, network and logic wires, read from and
    /// written to the main window.
    /// </summary>
    public class WireColorViewModel : BaseViewModel
    {
        private readonly IDEForm form;

        public WireColorViewModel(IDEForm form)
        {
            this.form = form;
        }

        public Color AudioWireColor
        {
            get { return form.AudioWireColor; }
            // PropertyChanged is raised even when the new colour equals the current one.
            set
            {
                form.AudioWireColor = value;
                NotifyPropertyChanged(nameof(AudioWireColor));
            }
        }

        public Color NetworkWireColor
        {
            get { return form.NetworkWireColor; }
            set
            {
                form.NetworkWireColor = value;
                NotifyPropertyChanged(nameof(NetworkWireColor));
            }
        }

        public Color LogicWireColor
        {
            get { return form.LogicWireColor; }
            set
            {
                form.LogicWireColor = value;
                NotifyPropertyChanged(nameof(LogicWireColor));
            }
        }
    }
}
