using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects.ParameterSets.Views;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The general purpose outputs of a GPIO slot: one switched output per control, properties
    /// "output1".."outputN" and their labels "label1".."labelN". The LED lights (DodgerBlue)
    /// while any output of the slot is on.
    /// </summary>
    public class GPO : GPIONode
    {
        public const string PROP_OUTPUT = "output";
        public const string PropItemLabel = "label";

        private static readonly SizeF LedMargin = new SizeF(8, 6);

        public GPO() : base()
        {
        }

        /// <summary>Number of outputs of the slot's card type.</summary>
        public int GetControlCount()
        {
            switch (TypeNumber)
            {
                case 1: return 5;
                case 3: return 1;
                default: return 8;
            }
        }

        protected override PointF GetLedLocation()
        {
            return new PointF(Body.Left + LedMargin.Width, Body.Top + TopPortLabelHeight + LedMargin.Height);
        }

        /// <summary>
        /// Asks which outputs a parameter set should hold and returns their output properties;
        /// null when the user cancels.
        /// </summary>
        public List<CreatorProperty> SelectSubsetOfHiddenChannels()
        {
            int itemCount = GetControlCount();
            string[] items = new string[itemCount];
            for (int i = 1; i <= itemCount; i++)
            {
                CreatorProperty labelProp = GetProperty(PropItemLabel + i);
                string itemName = labelProp != null ? labelProp.GetValue() as string : null;
                items[i - 1] = string.IsNullOrEmpty(itemName) ? "Channel " + i : TrimLabel(itemName, 250);
            }

            using (SelectPSetItemsDialog dlg = new SelectPSetItemsDialog(items))
            {
                dlg.Text = "Select channels from " + LabelString;
                if (dlg.ShowDialog(IDEForm.Instance) == DialogResult.Cancel)
                    return null;

                List<CreatorProperty> properties = new List<CreatorProperty>();
                foreach (int index in dlg.GetPSetItemsIndexList(true))
                {
                    CreatorProperty prop = GetProperty(PROP_OUTPUT + index);
                    if (prop != null)
                        properties.Add(prop);
                }
                return properties;
            }
        }
    }
}
