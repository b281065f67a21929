using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Forms;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The speaker (voice lift) matrix of a CRR: a row per mic input ("inName" + input), a column
    /// per voice lift speaker ("outName" + output), and in each cell the crosspoint switch
    /// ("crossPoint{in}_{out}") and its level ("level{in}_{out}"), bound to the node's properties
    /// by their tags. Cells whose properties the node does not have are left out.
    /// </summary>
    public class VoiceLiftMatrixForm : AbstractForm
    {
        private const int CellWidth = 96;
        private const int RowHeight = 26;
        private const int LabelWidth = 110;

        public VoiceLiftMatrixForm(Nodes.CRR ownerNode)
            : base(ownerNode, true)
        {
            Control body = panelBody != null ? panelBody : this;
            int inputs = ownerNode.ActualCountOfMic + 1;
            int outputs = ownerNode.CountOfVoicelift;
            for (int o = 1; o <= outputs; o++)
                body.Controls.Add(new Label { Location = new Point(8 + LabelWidth + (o - 1) * CellWidth, 8), Size = new Size(CellWidth - 4, 18), Text = LabelOf(Nodes.CRR.PropOutLabel + o, "Out " + o) });
            for (int i = 1; i <= inputs; i++)
            {
                int top = 8 + i * RowHeight;
                body.Controls.Add(new Label { Location = new Point(8, top + 4), Size = new Size(LabelWidth - 4, 18), Text = LabelOf(Nodes.CRR.PropInLabel + i, "In " + i) });
                for (int o = 1; o <= outputs; o++)
                {
                    int left = 8 + LabelWidth + (o - 1) * CellWidth;
                    string cross = "crossPoint" + i + "_" + o;
                    string level = "level" + i + "_" + o;
                    if (ownerNode.GetProperty(cross) != null)
                        body.Controls.Add(new CheckBox { Name = cross, Tag = cross, Location = new Point(left, top), Size = new Size(20, 20) });
                    if (ownerNode.GetProperty(level) != null)
                        body.Controls.Add(new TextBox { Name = level, Tag = level, Location = new Point(left + 22, top), Size = new Size(CellWidth - 30, 20) });
                }
            }
            ClientSize = new Size(Math.Max(ClientSize.Width, 16 + LabelWidth + outputs * CellWidth), Math.Max(ClientSize.Height, 8 + (inputs + 1) * RowHeight + 60));
            InitializeGUIComponents();
        }

        private string LabelOf(string propertyName, string otherwise)
        {
            object value = OwnerNode.GetPropertyValue(propertyName);
            return value != null && value.ToString().Length > 0 ? value.ToString() : otherwise;
        }
    }
}
