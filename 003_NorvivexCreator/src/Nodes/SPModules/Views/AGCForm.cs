/*
 * Shows an AGC node's settings form with a gain-reduction meter. The constructor builds the
 * designer controls, raises the meter above the overlapping picture box and hides the detector
 * picker for type 0 nodes. While the form is open, the node's ID is registered with its network
 * node for level monitoring and unregistered on close. Meter values arrive through a
 * "reductionMeter" property change or through UpdateLevelMeter.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Forms;
using style.net.lib;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public partial class AGCForm : AbstractForm
    {
        public AGCForm(Nodes.AGC ownerNode)
            : base(ownerNode, true)
        {
            InitializeComponent();
            reductionMeter.BringToFront();
            InitializeGUIComponents();
            InitTypeControls();
        }

        protected override void InitializeGUIComponents()
        {
            base.InitializeGUIComponents();
            reductionMeter.BringToFront();
            reductionMeter.Visible = true;
        }

        private void InitTypeControls()
        {
            // Type 0 nodes offer no detector choice, so the label and combo box are hidden.
            if(Node.TypeNumber == 0)
            {
                labelDetector.Visible = false;
                comboBoxDetectorType.Visible = false;
            }
        }

        #region ModuleLevelInfo
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Node.NetworkNode != null)
            {
                // Int32.Parse throws if NodeID is not an integer string. OnClosed passes the same
                // ID to RemoveLevelMonitorModule.
                Node.NetworkNode.AddLevelMonitorModule(Int32.Parse(Node.NodeID));
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (Node.NetworkNode != null)
            {
                Node.NetworkNode.RemoveLevelMonitorModule(Int32.Parse(Node.NodeID));
            }
        }

        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyChanged(sender, args);

            if (args == null || args.Property == null)
                return;

            if(args.Property.Name == "reductionMeter")
            {
                reductionMeter.Level = Double.Parse(args.Property.GetValue().ToString());
            }
        }

        public override void UpdateLevelMeter()
        {
            if (Node.ModuleLevelInfo == null || Node.ModuleLevelInfo.LevelValues == null)
            {
                reductionMeter.Level = 0.0;
                return;
            }

            // Each value overwrites Level, so only the last one shows. A linear 0.1 gives
            // 20*log10(0.1) = -20 dB.
            foreach (var level in Node.ModuleLevelInfo.LevelValues)
            {
                reductionMeter.Level = 20 * Math.Log10(level);
            }
        }
        #endregion

        public Nodes.AGC Node
        {
            get { return OwnerNode as Nodes.AGC; }
        }
    }
}
