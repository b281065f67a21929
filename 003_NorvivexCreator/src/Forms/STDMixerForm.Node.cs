using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// The standard mixer's form: the designer lays out 24 inputs and 24 outputs (level, mute,
    /// crosspoints, each control tagged with its property); the controls of the inputs and outputs
    /// that the mixer does not have are hidden, and the rest are bound to the mixer's properties.
    /// </summary>
    public partial class STDMixerForm
    {
        public STDMixerForm(STDMixer ownerNode)
            : base(ownerNode, true)
        {
            InitializeComponent();
            HideAbsentChannels(panelBody);
            InitializeGUIComponents();
        }

        public STDMixer Node
        {
            get { return OwnerNode as STDMixer; }
        }
    }
}
