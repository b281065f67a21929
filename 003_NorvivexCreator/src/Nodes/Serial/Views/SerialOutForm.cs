using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Serial.Views
{
    /// <summary>
    /// The form of a serial output block: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class SerialOutForm : NodePropertyForm
    {
        public SerialOutForm(Serialout ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Serialout Node
        {
            get { return OwnerNode as Serialout; }
        }

        /// <summary>The value of a property is not valid: asks for it again and puts the cursor in its box.</summary>
        public void PromptForReEntering(string propertyName)
        {
            CreatorProperty prop = Node.GetProperty(propertyName);
            string name = prop != null && !string.IsNullOrEmpty(prop.DisplayName) ? prop.DisplayName : propertyName;
            MessageBox.Show(this, "The value of " + name + " is not valid. Please enter it again.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Control control = FindControl(propertyName);
            if (control != null)
            {
                control.Focus();
                if (control is TextBox)
                    ((TextBox)control).SelectAll();
            }
        }
    }
}
