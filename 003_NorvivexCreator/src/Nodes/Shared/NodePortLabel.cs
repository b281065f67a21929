using System.Windows;
using Norvivex.Creator.Persistence;
using Norvivex.Creator.Properties;
using Newtonsoft.Json;
using System.Drawing;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes.Shared
{
    public class NodePortLabel : NodeText
    {
		/// <summary>
		/// Port labels start empty, transparent and read-only, and they resize to fit their text.
		/// </summary>
		public NodePortLabel() :
			base(10)
        {
			this.Text = "";
			this.BackgroundColor = Color.Transparent;
			this.Editable = false;
			this.StringTrimming = StringTrimming.None;
            this.AutoResizes = true;
		}

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// The tooltip comes from tooltipText, not from the label's Text.
        /// </summary>
        public override string GetToolTip(GoView view)
        {
            return tooltipText;
        }
    }
}
