using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
    public partial class PropertyPanelPanel
    {
        /// <summary>The property grid, for callers that refresh it directly.</summary>
        public PropertyGrid Grid
        {
            get { return propertyGrid; }
        }
    }
}
