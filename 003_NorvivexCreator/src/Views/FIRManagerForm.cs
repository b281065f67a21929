/*
 * Lists every FIR node the IDE reports, one row each with its processor label, its block label and
 * its optimization, tap-count and lock values as text. Each row's Tag holds its FIR. Each button
 * runs its action on every selected FIR through that Tag and then rebuilds the whole list, so the
 * shown values come from a fresh read and the selection is cleared.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The FIR filters of the project: a row per FIR block (its processor, label, coefficient set
    /// and tap count); the selected blocks can be locked, unlocked or set to the default
    /// coefficients.
    /// </summary>
    public class FIRManagerForm : CreatorObjectForm
    {
        private readonly ListView listFirs = new ListView { View = System.Windows.Forms.View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };

        public FIRManagerForm()
            : base(null, true)
        {
            Text = "FIR Manager";
            labelTitle.Text = Text;
            listFirs.Columns.Add("Processor", 120);
            listFirs.Columns.Add("Block", 120);
            listFirs.Columns.Add("Coefficients", 140);
            listFirs.Columns.Add("Taps", 60);
            listFirs.Columns.Add("Locked", 60);
            AddButton("Lock", fir => fir.LockFIRBlocks());
            AddButton("Unlock", fir => fir.UnlockFIRBlocks());
            AddButton("Set Default", fir => fir.SetBlankCoeffData());
            // The list, docked Fill, is added before the bottom-docked button panel, so the panel
            // takes its strip first and the list fills the rest; swapping the two adds would let
            // the list cover the buttons.
            Control body = panelBody != null ? panelBody : this;
            body.Controls.Add(listFirs);
            body.Controls.Add(panelButtons);
            // Only grows the base size: a base client area of 400 × 500 becomes 540 × 500.
            ClientSize = new Size(Math.Max(ClientSize.Width, 540), Math.Max(ClientSize.Height, 320));
            FillList();
        }

        private void AddButton(string text, Action<FIR> action)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += (sender, args) =>
            {
                foreach (ListViewItem item in listFirs.SelectedItems)
                    action((FIR)item.Tag);
                FillList();
            };
            panelButtons.Controls.Add(button);
        }

        /// <summary>Lists the FIR blocks of the project.</summary>
        public void FillList()
        {
            // BeginUpdate and EndUpdate stop a repaint for each added row.
            listFirs.BeginUpdate();
            listFirs.Items.Clear();
            // With no IDE instance, the list is just emptied.
            AbstractNode[] nodes = IDEForm.Instance != null ? IDEForm.Instance.GetAbstractNodes() : new AbstractNode[0];
            foreach (FIR fir in nodes.OfType<FIR>())
            {
                // Convert.ToString gives an empty string when a property value is null.
                ListViewItem item = new ListViewItem(new[]
                {
                    fir.OwnerDSP != null ? fir.OwnerDSP.LabelString : string.Empty,
                    fir.LabelString,
                    Convert.ToString(fir.GetPropertyValue(FIR.PROP_OPTIMIZATION)),
                    Convert.ToString(fir.GetPropertyValue(FIR.PROP_TAPCOUNT)),
                    Convert.ToString(fir.GetPropertyValue(FIR.PROP_LOCK)),
                });
                item.Tag = fir;
                listFirs.Items.Add(item);
            }
            listFirs.EndUpdate();
        }
    }
}
