using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// The plain form of a node: a row per shown property of the node (its display name and a
    /// control tagged with the property's name: a check box for a switch, a drop-down list for a
    /// choice, a text box for the rest). The controls are bound to the node's properties by their
    /// tags (AbstractForm), so a change in the form sets the property and a property change shows
    /// in the form.
    /// </summary>
    public class NodePropertyForm : AbstractForm
    {
        protected const int RowHeight = 26;
        protected int nextTop = 8;

        public NodePropertyForm(AbstractNode ownerNode)
            : base(ownerNode, true)
        {
        }

        protected Control Body
        {
            get { return panelBody != null ? panelBody : this; }
        }

        /// <summary>Adds a row for each shown property of the node (or each one that the filter takes) and binds them.</summary>
        protected void AddPropertyRows(Predicate<CreatorProperty> filter = null)
        {
            if (OwnerNode != null && OwnerNode.Properties != null)
            {
                foreach (CreatorProperty prop in OwnerNode.Properties)
                {
                    if (prop != null && prop.IsBrowsable && (filter == null || filter(prop)))
                        AddPropertyRow(prop);
                }
            }
            FitToRows();
            InitializeGUIComponents();
        }

        /// <summary>Adds the row of one property: its name and the control that edits it.</summary>
        protected Control AddPropertyRow(CreatorProperty prop)
        {
            Control control;
            if (prop.PropertyType == typeof(bool))
                control = new CheckBox();
            else if (prop.PropertyType != null && prop.PropertyType.IsEnum)
                control = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            else
                control = new TextBox();
            return AddRow(string.IsNullOrEmpty(prop.DisplayName) ? prop.Name : prop.DisplayName, control, prop.Name);
        }

        /// <summary>Adds a labelled control under the rows before it; a property name becomes its name and tag (binds it).</summary>
        protected Control AddRow(string label, Control control, string propertyName = null)
        {
            Body.Controls.Add(new Label { Location = new Point(8, nextTop + 4), Size = new Size(150, 18), Text = label });
            if (propertyName != null)
            {
                control.Name = propertyName;
                control.Tag = propertyName;
            }
            control.Location = new Point(164, nextTop);
            control.Size = new Size(150, 20);
            Body.Controls.Add(control);
            nextTop += RowHeight;
            return control;
        }

        /// <summary>Sizes the form to its rows; a long list scrolls.</summary>
        protected void FitToRows()
        {
            Body.AutoSize = false;
            if (panelBody != null)
                panelBody.AutoScroll = true;
            ClientSize = new Size(Math.Max(ClientSize.Width, 340), Math.Min(Math.Max(ClientSize.Height, nextTop + 60), 640));
        }

        /// <summary>Shows the property values again (after the device went on- or offline).</summary>
        public virtual void RefreshValues()
        {
            foreach (Control control in Body.Controls)
                SyncFromNodeProperty(control);
        }
    }
}
