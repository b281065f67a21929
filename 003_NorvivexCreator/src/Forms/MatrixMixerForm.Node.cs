using System.Text.RegularExpressions;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// The matrix mixer's form: the designer lays out 24 inputs and 24 outputs (their crosspoints,
    /// each tagged with its property); the controls of the inputs and outputs
    /// that the mixer does not have are hidden, and the rest are bound to the mixer's properties.
    /// </summary>
    public partial class MatrixMixerForm
    {
        private static readonly Regex ChannelLabelName = new Regex(@"^label(In|Out)(\d+)$");

        public MatrixMixerForm(MatrixMixer ownerNode)
            : base(ownerNode, true)
        {
            InitializeComponent();
            HideAbsentChannels(panelBody);
            InitializeGUIComponents();
        }

        public MatrixMixer Node
        {
            get { return OwnerNode as MatrixMixer; }
        }

        /// <summary>
        /// Hides the controls whose property the mixer lacks, the number labels of the channels
        /// beyond its counts, and the panels left with nothing shown. Returns whether any control
        /// under the given one stays shown.
        /// </summary>
        private bool HideAbsentChannels(Control parent)
        {
            bool anyShown = false;
            foreach (Control control in parent.Controls)
            {
                // Visible reads false until the form is shown, so the result is kept apart.
                bool shown = true;
                string tag = control.Tag as string;
                Match label = ChannelLabelName.Match(control.Name ?? string.Empty);
                if (!string.IsNullOrEmpty(tag))
                    shown = OwnerNode.GetProperty(tag) != null;
                else if (label.Success)
                    shown = int.Parse(label.Groups[2].Value) <= (label.Groups[1].Value == "In" ? OwnerNode.InputCount : OwnerNode.OutputCount);
                else if (control.Controls.Count > 0)
                    shown = HideAbsentChannels(control);
                if (!shown)
                    control.Visible = false;
                anyShown |= shown;
            }
            return anyShown;
        }
    }
}
