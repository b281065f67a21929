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
    }
}
