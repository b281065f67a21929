using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of an FIR filter: its bypass and the other shown properties (NodePropertyForm),
    /// the name of the coefficient set (optimization), the tap count, the coefficients (shown in
    /// debug mode) and a button that sets the default coefficients (enabled while not bypassed).
    /// </summary>
    public class FIRForm : NodePropertyForm
    {
        private readonly Label labelOptimization = new Label { AutoSize = true };
        private readonly Label labelTapCount = new Label { AutoSize = true };
        private readonly TextBox textCoeffData = new TextBox { ReadOnly = true };
        private readonly Button buttonSet = new Button { Text = "Set Default" };

        public FIRForm(FIR ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows(prop => prop.Name != FIR.PROP_TAPVALUES && prop.Name != FIR.PROP_TAPVALUES_DISP
                && prop.Name != FIR.PROP_OPTIMIZATION && prop.Name != FIR.PROP_TAPCOUNT);
            AddRow("Optimization", labelOptimization);
            AddRow("Taps", labelTapCount);
            AddRow("Coefficients", textCoeffData);
            AddRow(string.Empty, buttonSet);
            FitToRows();
            buttonSet.Click += (sender, args) => Node.SetBlankCoeffData();

            UpdateOptimizationText(Convert.ToString(ownerNode.GetPropertyValue(FIR.PROP_OPTIMIZATION)));
            UpdateTapCountText(Convert.ToString(ownerNode.GetPropertyValue(FIR.PROP_TAPCOUNT)));
            object bypass = ownerNode.GetPropertyValue(FIR.PROP_BYPASS);
            UpdateSetButtonEnabled(!(bypass is bool && (bool)bypass));
        }

        public FIR Node
        {
            get { return OwnerNode as FIR; }
        }

        public void UpdateOptimizationText(string optimization)
        {
            labelOptimization.Text = optimization;
        }

        public void UpdateTapCountText(string tapCount)
        {
            labelTapCount.Text = tapCount;
        }

        public void UpdateCoeffDataText(string coeffData)
        {
            textCoeffData.Text = coeffData;
        }

        public void UpdateSetButtonEnabled(bool enabled)
        {
            buttonSet.Enabled = enabled;
        }
    }
}
