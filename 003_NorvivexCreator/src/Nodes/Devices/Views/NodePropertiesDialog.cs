using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The plain properties dialog of a device: the device's properties in a property grid (it
    /// edits them through the node's property descriptors, so a change goes to the project at
    /// once) and a Close button.
    /// </summary>
    public class NodePropertiesDialog : Form
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly Button buttonClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

        public NodePropertiesDialog(AbstractNode ownerNode)
        {
            OwnerNode = ownerNode;
            Text = ownerNode != null ? ownerNode.TitleString + ": " + ownerNode.LabelString + " Properties" : "Properties";
            Size = new Size(420, 520);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(propertyGrid);
            Controls.Add(buttonClose);
            AcceptButton = buttonClose;
            CancelButton = buttonClose;
            propertyGrid.SelectedObject = ownerNode;
        }

        public AbstractNode OwnerNode { get; private set; }
    }

    /// <summary>The properties dialog of an amplifier (or of the control panel that adjusts it).</summary>
    public class TechnicPropertyDialog : NodePropertiesDialog
    {
        public TechnicPropertyDialog(IAdjustableSelector owner)
            : base(owner as AbstractNode)
        {
        }
    }

    /// <summary>The properties dialog of a control panel device.</summary>
    public class CcxdPropertyDialog : NodePropertiesDialog
    {
        public CcxdPropertyDialog(Ccxd owner)
            : base(owner)
        {
        }
    }

    /// <summary>The properties dialog of an AV decoder.</summary>
    public class AVDecoderPropertyDialog : NodePropertiesDialog
    {
        public AVDecoderPropertyDialog(AVDecoder owner)
            : base(owner)
        {
        }
    }
}
